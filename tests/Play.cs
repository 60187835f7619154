using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start's scenes as the console does: frames of 0.02 s, clicks, keys.</summary>
static class Play
{
    const float Frame = 0.02f;

    static Play() { Scenes.Register(); }

    public static void Load(string scene)
    {
        Time.timeScale = 1;
        AudioSource.started.Clear();
        SceneManager.LoadScene(scene);
        Engine.RunFrame(Frame);
    }

    /// <summary>Saves the records the title shows, then opens the title.</summary>
    public static void Title(int highScore, int totalCoin, int rightCount, int wrongCount)
    {
        PlayerPrefs.SetInt("HighScore", highScore);
        PlayerPrefs.SetInt("TotalCoin", totalCoin);
        PlayerPrefs.SetInt("quizRightCnt", rightCount);
        PlayerPrefs.SetInt("quizWrongCnt", wrongCount);
        Load("Title");
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.RunFrame(Frame);
    }

    public static void Click(string name)
    {
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
        Engine.RunFrame(Frame);
    }

    /// <summary>Sets a slider's value, as the console's set command does, and runs a frame.</summary>
    public static void Set(string name, float value)
    {
        GameObject.Find(name).GetComponent<Slider>().value = value;
        Engine.RunFrame(Frame);
    }

    /// <summary>Types into an input field and runs a frame.</summary>
    public static void Set(string name, string text)
    {
        GameObject.Find(name).GetComponent<InputField>().text = text;
        Engine.RunFrame(Frame);
    }

    public static void Key(string key)
    {
        Engine.PressKey(key);
        Engine.RunFrame(Frame);
    }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    public static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    public static string[] Sounds { get { return AudioSource.started.Select(c => c.name).ToArray(); } }

    public static NejikoController Player { get { return GameObject.FindWithTag("Player").GetComponent<NejikoController>(); } }

    public static SpawnerItem Spawner { get { return GameObject.FindWithTag("SPAWNITEM").GetComponent<SpawnerItem>(); } }

    /// <summary>Opens Main1 with this character, stage word and coins; the spawner is stopped and its first pickup gone.</summary>
    public static NejikoController Stage(int character, string word = "BOOK", int coins = 0)
    {
        CharacterSelect.charNum = character;
        Words(word);
        GameController.sceneNum = 1;
        GameController.coinScore = coins;
        Load("Main1");
        Spawner.enabled = false;
        foreach (Component item in Object.FindObjectsOfType<BoxCollider>().Where(b => b.isTrigger)) Object.Destroy(item.gameObject);
        return Player;
    }

    public static void Words(string word)
    {
        QuizBox.qListBox.Clear();
        QuizBox.qListBox.Add(word);
        QuizBox.hListBox.Clear();
        QuizBox.hListBox.Add("hint of " + word);
        QuizBox.answerList.Clear();
        QuizBox.answerList.Add(word.ToLower() + "(meaning)");
        GM.quizNum = 0;
    }

    /// <summary>Clones a scene prefab just ahead of the player, where the player meets it.</summary>
    public static void Ahead(GameObject prefab)
    {
        Object.Instantiate(prefab, Player.transform.position + new Vector3(0, 1.2f, 0.6f), Quaternion.Euler(0, 180, 0));
    }

    /// <summary>Moves the next robot just ahead of the player and runs the frame of the hit.</summary>
    public static void Robot()
    {
        GameObject.FindWithTag("Robo").transform.position = Player.transform.position + new Vector3(0, 0, 0.6f);
        Wait(0.02f);
    }

    /// <summary>Three robot hits, each once the stun of the last is over, and the frame that sees no life left.</summary>
    public static void LoseAllLives()
    {
        Robot();
        Wait(0.6f);
        Robot();
        Wait(0.6f);
        Robot();
        Wait(0.02f);
    }

    public static bool Active(string name) { return GameObject.Find(name) != null; }
}
