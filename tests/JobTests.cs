/*
 * Tests each job of the game by playing its scene through Play. Each test seeds the PlayerPrefs
 * records or the static fields that scenes share, such as the QuizBox lists and level,
 * GameController.sceneNum and coinScore, CharacterSelect.charNum and NejikoController.answerList.
 * It then loads a scene, clicks, presses keys and advances 0.02 s frames before it checks texts,
 * active objects, recorded sounds, PlayerPrefs and the active scene. Together the tests follow the
 * game from Title through CharSelect and Main1, the stage's end and the rewarded ad, to Quiz and
 * the next stage. Timed checks read one side of a delay and then the other to pin down its length.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of ../shared/design.md, played from its scene.</summary>
public class JobTests
{
    [Fact]
    public void TitleShowsTheRecords()
    {
        // The records are 321 m, 10000 coins, 3 right and 1 wrong. A total of 10000 is wrapped in
        // a colour tag, while TitleRuleTests shows that 9999 is printed plain.
        Play.Title(321, 10000, 3, 1);
        Assert.Equal("<color=#FF5EB1FF>10000</color>", Play.Text("TotalCoin"));
        // Each quiz count is shown over the total of answers, so 3 right and 1 wrong both read
        // "/4".
        Play.Click("Record");
        Assert.Contains(">321</color>m", Play.Text("HighScore"));
        Assert.EndsWith(">3</color>/4", Play.Text("QuizRight"));
        Assert.EndsWith(">1</color>/4", Play.Text("QuizWrong"));
    }

    [Fact]
    public void OptionsSetTheMusicLiveAndOkKeepsIt()
    {
        // volumeScale is static and outlives scenes, so it is set before the load to give the
        // option popup a known starting value.
        TitleController.volumeScale = 0.5f;
        Play.Load("Title");
        Play.Click("Option");
        Assert.True(Play.Active("OptionPopup"));
        // The music slider acts before Ok: the main camera's AudioSource takes 0.8 at once.
        Play.Set("Volume", 0.8f);
        Assert.Equal(0.8f, Camera.main.GetComponent<AudioSource>().volume);
        // The effect slider's value goes to the mixer's exposed "EffectVol" parameter, so -30
        // reads back as -30.
        Play.Set("EffectVolume", -30);
        Assert.True(Scenes.mixer.GetFloat("EffectVol", out float effectVol));
        Assert.Equal(-30, effectVol);
        // Ok closes the popup and keeps 0.8 in the static volumeScale.
        Play.Click("Ok");
        Assert.False(Play.Active("OptionPopup"));
        Assert.Equal(0.8f, TitleController.volumeScale);
    }

    [Fact]
    public void ResetClearsTheRecordsButKeepsTheCoins()
    {
        Play.Title(50, 70, 2, 2);
        Play.Click("Record");
        Assert.Contains(">50</color>m", Play.Text("HighScore"));
        // Reset zeroes the high score and both quiz counts, so the totals read "/0". TotalCoin
        // stays 70.
        Play.Click("Reset");
        Assert.Contains(">0</color>m", Play.Text("HighScore"));
        Assert.EndsWith(">0</color>/0", Play.Text("QuizRight"));
        Assert.EndsWith(">0</color>/0", Play.Text("QuizWrong"));
        Assert.Equal(0, PlayerPrefs.GetInt("quizWrongCnt"));
        Assert.Equal(70, PlayerPrefs.GetInt("TotalCoin"));
        Play.Click("Exit");
        Assert.False(Play.Active("RecordPopup"));
    }

    [Fact]
    public void ALevelToggleSetsTheLevelWithASound()
    {
        // The test starts at level 2 so that turning Easy on is a change; the toggles act as a
        // group, so Normal goes off.
        QuizBox.level = 2;
        Play.Load("Title");
        GameObject.Find("Easy").GetComponent<Toggle>().isOn = true;
        Assert.Equal(1, QuizBox.level);
        Assert.False(GameObject.Find("Normal").GetComponent<Toggle>().isOn);
        // Load clears the started-sound list, so the only sound recorded is the toggle's.
        Assert.Equal(new[] { "toggle" }, Play.Sounds);
    }

    [Fact]
    public void StartBuildsTheLevelsListsThenOpensCharSelect()
    {
        // Level 3 builds 148 entries in each list, against 155 for level 1. Each answer begins
        // with its word in lower case followed by "(".
        QuizBox.level = 3;
        Play.Load("Title");
        Play.Click("Start");
        Assert.Equal(148, QuizBox.qListBox.Count);
        Assert.Equal(148, QuizBox.hListBox.Count);
        Assert.StartsWith(QuizBox.qListBox[0].ToLower() + "(", QuizBox.answerList[0]);
        // Click already ran one frame. After 23 frames (0.46 s) the scene is still Title, and
        // after 26 frames (0.52 s) it is CharSelect.
        Play.Wait(0.44f);
        Assert.Equal("Title", Play.Scene);
        Play.Wait(0.06f);
        Assert.Equal("CharSelect", Play.Scene);
    }

    [Fact]
    public void ACharacterIsPickedAndMain1OpensWithIt()
    {
        // One known word keeps Main1's stage setup predictable.
        Play.Words("BOOK");
        Play.Load("CharSelect");
        // Picking the third character plays "select music" and then "voice 3". The switch to Main1
        // falls between 73 and 76 frames after the click, and it spawns Runner3 as the
        // Player-tagged object.
        Play.Click("Char3");
        Assert.Equal(new[] { "select music", "voice 3" }, Play.Sounds);
        Play.Wait(1.44f);
        Assert.Equal("CharSelect", Play.Scene);
        Play.Wait(0.06f);
        Assert.Equal("Main1", Play.Scene);
        Assert.Equal("Runner3(Clone)", Play.Player.gameObject.name);
    }

    [Fact]
    public void TheRunnerRunsFasterAndTheScoreIsTheDistance()
    {
        // Stage stops the spawner and removes the trigger pickups, so only the runner and the
        // camera move.
        NejikoController runner = Play.Stage(1);
        Play.Wait(0.3f);
        float first = runner.transform.position.z;
        Play.Wait(0.3f);
        float z = runner.transform.position.z;
        // The runner speeds up: the second 0.3 s covers more z than the first.
        Assert.True(z - first > first);
        // The score is the z distance truncated, followed by "m".
        Assert.InRange(int.Parse(Play.Text("Score").TrimEnd('m')), (int)z - 1, (int)z);
        Play.Wait(1);
        // After a second the camera trails the runner by 6 to 8 units.
        Assert.InRange(runner.transform.position.z - Camera.main.transform.position.z, 6, 8);
    }

    [Fact]
    public void KeysAndButtonsSteerAndJump()
    {
        NejikoController runner = Play.Stage(2);
        // Each lane step is 1 unit. One left from 0 reaches -1, and the two Right clicks go from
        // -1 to 0 to 1. The third argument is the precision in decimal places.
        Play.Key("left");
        Play.Wait(1);
        Assert.Equal(-1, runner.transform.position.x, 1);
        Play.Click("Right");
        Play.Click("Right");
        Play.Wait(1);
        Assert.Equal(1, runner.transform.position.x, 1);
        Play.Key("space");
        Play.Wait(0.1f);
        Assert.True(runner.transform.position.y > 0.5f);
        Assert.Contains("jump", Play.Sounds);
    }

    [Fact]
    public void PickupsGiveLettersSpeedSizeAndCoins()
    {
        NejikoController runner = Play.Stage(1);
        float speed = runner.speedZ;
        // Ahead puts each pickup 0.6 ahead and 1.2 above the runner, so all four are hit within
        // the next two frames. qItemList[10] is the letter K.
        Play.Ahead(Play.Spawner.qItemList[10]);
        Play.Ahead(Play.Spawner.busterItem);
        Play.Ahead(Play.Spawner.bigItem);
        Play.Ahead(Play.Spawner.coinItem);
        Play.Wait(0.04f);
        Assert.Equal(new[] { "K" }, NejikoController.answerList);
        // One buster raises character 1's speedZ by 3 and starts the fever text.
        Assert.Equal(speed + 3, runner.speedZ);
        Assert.StartsWith("buster! x ", Play.Text("FeverText"));
        Assert.Equal(1.2f, runner.transform.localScale.x);
        // A single coin pickup adds between 1 and 10 coins.
        Assert.InRange(int.Parse(Play.Text("Coin")), 1, 10);
        // Lane sounds are filtered out; the other four must come in pickup order.
        Assert.Equal(new[] { "letter", "buster", "big", "coin" }, Play.Sounds.Where(s => s != "lane"));
    }

    [Fact]
    public void ARobotHitCostsALifeAndSeagullsBob()
    {
        NejikoController runner = Play.Stage(1);
        // One hit takes the lives from 3 to 2 and stuns the runner. A frame later the Life3 icon
        // is gone and the robot Robo1 is destroyed.
        Play.Robot();
        Assert.Equal(2, runner.Life());
        Assert.True(runner.IsStun());
        Play.Wait(0.02f);
        Assert.False(Play.Active("Life3"));
        Assert.True(Play.Active("Life2"));
        Assert.Null(GameObject.Find("Robo1"));
        // The stun ends within 0.5 s.
        Play.Wait(0.5f);
        Assert.False(runner.IsStun());
        Transform seagull = GameObject.Find("Seagull").transform;
        // Eighty frames (1.6 s) of the seagull's height must reach at least 2 and drop to 1.03 or
        // less.
        float[] heights = Enumerable.Range(0, 80).Select(i => { Play.Wait(0.02f); return seagull.position.y; }).ToArray();
        Assert.True(heights.Max() >= 2 && heights.Min() <= 1.03f);
    }

    [Fact]
    public void PauseStopsTimeAndResumes()
    {
        NejikoController runner = Play.Stage(1);
        // Pause sets timeScale to 0 and shows the "resume" sprite, so a second of frames leaves z
        // unchanged. A second click restores both.
        Play.Click("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("resume", GameObject.Find("Pause").GetComponent<Image>().sprite.name);
        float z = runner.transform.position.z;
        Play.Wait(1);
        Assert.Equal(z, runner.transform.position.z);
        Play.Click("Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("pause", GameObject.Find("Pause").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TheLastLifeSavesTheRecordsAndShowsTheAdTwoSecondsLater()
    {
        // A high score of 0 is beaten by any run. With 40 coins saved and 5 set after the stage
        // opened, the total becomes 40 + 5 = 45.
        PlayerPrefs.SetInt("HighScore", 0);
        PlayerPrefs.SetInt("TotalCoin", 40);
        NejikoController runner = Play.Stage(1);
        Play.Wait(1);
        GameController.coinScore = 5;
        Play.LoseAllLives();
        Assert.Equal(0, runner.Life());
        Assert.False(Play.Active("Life1"));
        Assert.Equal((int)runner.transform.position.z, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(45, PlayerPrefs.GetInt("TotalCoin"));
        // The stage's end moves sceneNum from 1 to 2.
        Assert.Equal(2, GameController.sceneNum);
        // The ad is not showing 1.9 s after the last life is lost, but it is by 2.06 s.
        Play.Wait(1.9f);
        Assert.False(Advertisement.isShowing);
        Play.Wait(0.16f);
        Assert.True(Advertisement.isShowing);
        // Ending the ad keeps it from still showing when later tests run.
        Advertisement.End(ShowResult.Skipped);
    }

    [Fact]
    public void AWatchedAdCountsUpAHundredCoinsThenOpensTheQuiz()
    {
        PlayerPrefs.SetInt("TotalCoin", 0);
        Play.Stage(1);
        GameObject.FindWithTag("GameController").GetComponent<GameController>().unityAds.ShowRewardedAd();
        // A finished ad counts coins up to 100 over about two seconds. The counter shows 40 to 60
        // after one second, and after 2.02 s coinScore and TotalCoin (0 + 100) are both 100. Quiz
        // opens one frame later.
        Advertisement.End(ShowResult.Finished);
        Play.Wait(1);
        Assert.InRange(int.Parse(Play.Text("Coin")), 40, 60);
        Play.Wait(1.02f);
        Assert.Equal(100, GameController.coinScore);
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoin"));
        Play.Wait(0.02f);
        Assert.Equal("Quiz", Play.Scene);
    }

    [Fact]
    public void TheQuizShowsTheHintTheTilesAndACountdown()
    {
        Play.Words("BOOK");
        // The two collected letters become two cloned tiles, each named by its sprite.
        NejikoController.answerList.Clear();
        NejikoController.answerList.AddRange(new[] { "B", "O" });
        Play.Load("Quiz");
        Assert.Equal("hint of BOOK", Play.Text("Hint"));
        Assert.Equal(new[] { "B", "O" }, Object.FindObjectsOfType<Image>().Where(i => i.gameObject.name.EndsWith("(Clone)")).Select(i => i.sprite.name));
        // The countdown is 15 s: after 10 s it reads 5 seconds in red.
        Play.Wait(10);
        Assert.Equal("TIMER \n5 SECONDS", Play.Text("Timer"));
        Assert.Equal(Color.red, GameObject.Find("Timer").GetComponent<Text>().color);
    }

    [Fact]
    public void ARightAnswerCountsAndShowsTheMeanings()
    {
        // The right count goes from 4 to 5. "BoOk" passes, so case is ignored.
        PlayerPrefs.SetInt("quizRightCnt", 4);
        Play.Words("BOOK");
        Play.Load("Quiz");
        Play.Set("Answer", "BoOk");
        Play.Click("Submit");
        Assert.Equal(5, PlayerPrefs.GetInt("quizRightCnt"));
        Assert.Contains("book(meaning)", Play.Text("AnswerText"));
        Assert.Equal(new[] { "correct" }, Play.Sounds);
    }

    [Fact]
    public void NextOpensTheNextStageAfterItsSound()
    {
        Play.Words("BOOK");
        // With sceneNum 2, Next opens Main2 after its sound. The scene is still Quiz at 19 frames
        // and Main2 by 22.
        GameController.sceneNum = 2;
        Play.Load("Quiz");
        Play.Click("Next");
        Play.Wait(0.36f);
        Assert.Equal("Quiz", Play.Scene);
        Play.Wait(0.06f);
        Assert.Equal("Main2", Play.Scene);
    }
}
