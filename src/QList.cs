/*
 * Runs one timed spelling quiz screen. On start it lays out the letters of the current answer as
 * sprite tiles in randomly chosen columns, shows the hint for the current quiz index and starts a
 * 15-second countdown coroutine. SubmitAnswerButton compares the upper-cased input with the
 * expected word, plays a sound, shows the verdict and updates right and wrong tallies kept in
 * PlayerPrefs, using qtimer (shared with the coroutine) and isbuttonClick to pick the verdict.
 * Pressing the next button plays a clip, and Update then loads the scene chosen by
 * GameController.sceneNum once that clip has run past 0.4 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class QList : MonoBehaviour
{ 
    public Text hText;
    public Text answerText;
    public InputField answerField;
    public Text second10Text;
    // Generate alphabet
    public Sprite[] objsSprite;
    public RectTransform[] spawnPos;
    /// <summary>
    /// Indexed in step with objsSprite, so objsSprite[i] must hold the sprite for objsText[i];
    /// answer letters are matched against these upper-case values.
    /// </summary>
    public string[] objsText = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M"
            , "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
    GameObject panelAlpha;
    /// <summary>
    /// Set once a final verdict is shown (a correct answer or a time-out), after which further
    /// submissions do nothing.
    /// </summary>
    private bool isbuttonClick = false;
    /// <summary>
    /// Seconds left; QuizCounter lowers it to 0 and SubmitAnswerButton reads it to tell an on-time
    /// answer from a timed-out one.
    /// </summary>
    int qtimer = 15;
    // Audio
    AudioSource source;
    AudioSource effectSource;
    public AudioClip correctSound;
    public AudioClip wrongSound;
    AudioSource nextSource;
    public AudioClip nextSound;

    private void Awake()
    {
        hText.text = string.Empty;
        answerText.text = string.Empty;
        second10Text.text = string.Empty;

        source = Camera.main.GetComponent<AudioSource>();
        source.volume = TitleController.volumeScale;

        effectSource = GetComponent<AudioSource>();
        // effectSource and nextSource refer to the same AudioSource on this object.
        nextSource = GetComponent<AudioSource>();
        panelAlpha = GameObject.FindWithTag("ALPHAPANEL");
    }

    private void Start()
    {
        CreateAlphabet(); //알파벳 힌트 상자 만들기
        StartCoroutine(QuizCounter());
        hText.text = QuizBox.hListBox[GM.quizNum];
        // A scene number of 4 is mapped back to 1, so after this quiz the next button returns to
        // the Title scene and the timer shows the back-to-start message.
        if (GameController.sceneNum == 4)
        {
            GameController.sceneNum = GameController.sceneNum - 3;
        }

    }

    private void Update()
    {
        //효과음이 0.4초 재생된 후에 다음 씬 진행하기.
        if (nextSource.time > 0.4f)
        {
            if(GameController.sceneNum ==1)
            {
                SceneManager.LoadScene("Title");
            }
            else if (GameController.sceneNum == 2)
            {
                SceneManager.LoadScene("Main2");
            }
            else if (GameController.sceneNum == 3)
            {
                SceneManager.LoadScene("Main3");
            }
        }
    }

    void CreateAlphabet()
    {
        //문제의 스펠이 같은 알파벳을 찾는다.
        for (int j = 0; j < NejikoController.answerList.Count; j++)
        {
            string tempText = NejikoController.answerList[j];

            // objsText holds each letter once, so each answer letter yields at most one tile, and
            // letters outside A to Z yield none.
            for (int i = 0; i < objsText.Length; i++)
            {
                //문제 스펠과 알파벳 비교하여 문제 스펠의 순서에 맞게 알파벳 생성하기
                if (tempText == objsText[i])
                {
                    // The integer Random.Range excludes its upper bound, so this picks one of
                    // columns 0 to 3, and spawnPos needs at least four entries.
                    int alphaNum = Random.Range(0, 4);
                    spawnPos[alphaNum].GetComponent<Image>().sprite = objsSprite[i];
                    //Alpha color
                    spawnPos[alphaNum].GetComponent<Image>().color = Color.white;
                    spawnPos[alphaNum].GetComponent<Image>().preserveAspect = true;    

                    //rect instantiate
                    float posy = spawnPos[alphaNum].position.y - 65;
                    Vector3 pos = new Vector3(spawnPos[alphaNum].position.x, posy, spawnPos[alphaNum].position.z);
                    RectTransform obj = Instantiate(spawnPos[alphaNum], pos, spawnPos[alphaNum].transform.rotation);
                    spawnPos[alphaNum].position = obj.position;
                    obj.transform.SetParent(panelAlpha.transform);
                    obj.localScale = new Vector3(1, 1, 1);
                }
            }
        }
    }

    public void SubmitAnswerButton()
    {
        string source = "영단어출처(http://www.editingkorea.com)";
        int quizRightCnt = PlayerPrefs.GetInt("quizRightCnt");
        int quizWrongCnt = PlayerPrefs.GetInt("quizWrongCnt");
        // Upper-casing lets input in any case match an upper-case entry in qListBox.
        string tempText = answerField.text.ToUpper();

        if (tempText == QuizBox.qListBox[GM.quizNum])
        {
            // The countdown stops at 0, so qtimer != 0 means time remains; once it reaches 0, even
            // a correct answer counts as wrong.
            if (isbuttonClick == false && qtimer != 0)
            {
                effectSource.PlayOneShot(correctSound);
                answerText.text = "<color=#57D076FF>정답</color>입니다. \n 정답: " + "<color=red>" + QuizBox.answerList[GM.quizNum] + "</color>" + "\n" + "<size=8><color=white>" + source + "</color></size>";
                quizRightCnt++;
                PlayerPrefs.SetInt("quizRightCnt", quizRightCnt);
                isbuttonClick = true;
            }
            else if(isbuttonClick == false && qtimer <= 0)
            {
                effectSource.PlayOneShot(wrongSound);
                answerText.text = "시간초과! <color=#FF49F2FF>오답</color>입니다. \n 정답: " + "<color=red>" + QuizBox.answerList[GM.quizNum] + "</color>" + "\n" + "<size=8><color=white>" + source + "</color></size>";             
                quizWrongCnt++;
                PlayerPrefs.SetInt("quizWrongCnt", quizWrongCnt);
                isbuttonClick = true;
            }
        }
        else
        {
            // A wrong answer with time left leaves isbuttonClick false, so each retry adds another
            // miss until the answer is right or time runs out.
            if(isbuttonClick == false && qtimer != 0)
            {
                effectSource.PlayOneShot(wrongSound);
                answerText.text = "<color=#FF49F2FF>오답</color>입니다. \n 다시 풀어 보세요.";            
                quizWrongCnt++;
                PlayerPrefs.SetInt("quizWrongCnt", quizWrongCnt);
            }
            else if(isbuttonClick == false && qtimer <= 0)
            {
                effectSource.PlayOneShot(wrongSound);
                answerText.text = "시간초과! <color=#FF49F2FF>오답</color>입니다. \n 정답: " + "<color=red>" + QuizBox.answerList[GM.quizNum] + "</color>" + "\n" + "<size=8><color=white>" + source + "</color></size>";
                quizWrongCnt++;
                PlayerPrefs.SetInt("quizWrongCnt", quizWrongCnt);
                isbuttonClick = true;
            }

        }

    }

    IEnumerator QuizCounter()
    {
        second10Text.text = "TIMER \n"+qtimer+" SECONDS";
        while(qtimer>0)
        {
            // Each pass waits one second, then decrements: 15 shows first and 0 after fifteen
            // seconds, with red text from 5 down.
            yield return new WaitForSeconds(1f);
            qtimer--;
            second10Text.text = "TIMER \n" + qtimer + " SECONDS";
            if(qtimer <= 5)
            {
                second10Text.color = Color.red;
            }
        }
        if (qtimer <= 0)
        {
            // The message depends on whether the next scene number is 1 (back to the title) or
            // another stage.
            if(GameController.sceneNum != 1)
            { 
            second10Text.text = " 아래 버튼을 누르면 \n 다음 스테이지가 \n  진행됩니다.  ";
            }else if(GameController.sceneNum == 1)
            {
            second10Text.text = "첫화면으로 돌아갑니다. \n 다시 도전하시고 \n 더 많은 문제를  \n 풀어보세요.";
            }
        }
    }

    public void OnClickNextScene()
    {
        // Starting this clip is what lets the time check in Update pass and load the next scene.
        nextSource.clip = nextSound;
        nextSource.Play();
    }
}
