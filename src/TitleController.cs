/*
 * Runs the title screen. Start fills the record labels from PlayerPrefs and sets the sliders from
 * the static volume values. Update pushes the music slider to the music source every frame. The
 * buttons open and close the option and record popups, reset records, or build the quiz data and
 * load the selection scene. The static volumes outlive the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
public class TitleController : MonoBehaviour
{
    //Text Label
    public Text highScoreLabel, totalCoinLabel, quizRightCntLabel, quizWrongCntLabel;

    //Button Prefab
    public Button optionButton, recordButton, okButton, cancelButton, resetButton;

    //Set GameObject
    public GameObject optionPopup, recordPopup;
    
    //Slider
    public Slider slider;
    public Slider effectSlider;

    //Sound
    private AudioSource startSource;

    public static AudioSource source;

    /// <summary>
    /// Saved music volume in 0..1, read by CharacterSelect and GM; only the OK button changes it.
    /// </summary>
    public static float volumeScale = 0.5f;

    /// <summary>
    /// Last effect-mixer value, restored to effectSlider on each Start.
    /// </summary>
    public static float effectVolumeScale = -12.0f;
    AudioSource uiEffectSource;

    public AudioClip uiOptionSound; // Option, Record popup
    public AudioClip uiOkExitSound; // Option Ok Cancel, Record Exit, ResetAll
    public AudioClip uiStartSound; // GameStart Button
    public AudioClip uiToggleSound; // Option Sound Toggle

    public AudioMixer masterMixer;

    //Quiz
    public QuizBox quizBox;

    public void Start()
    {
        // PlayerPrefs.GetInt yields 0 for a missing key, so with no saved record this shows 0.
        highScoreLabel.text = "<color=black>최고 기록 : </color> " + "<color=#F242C1FF>" + PlayerPrefs.GetInt("HighScore") + "</color>m";

        int totalCoin = PlayerPrefs.GetInt("TotalCoin");
        // Totals of 10000 or more get a highlight colour.
        if(totalCoin >= 10000)
        {
            totalCoinLabel.text = "<color=#FF5EB1FF>" + totalCoin + "</color>";
        }
        else
        {
            totalCoinLabel.text = totalCoin.ToString();
        }

        // Each count is shown over the sum of right and wrong answers.
        quizRightCntLabel.text = "<color=black>정답 횟수 : </color> " + "<color=#2433C5FF>" +
            PlayerPrefs.GetInt("quizRightCnt") + "</color>/" + 
            (PlayerPrefs.GetInt("quizRightCnt") + PlayerPrefs.GetInt("quizWrongCnt")) ;

        quizWrongCntLabel.text = "<color=black>오답 횟수 : </color> " + "<color=#DB3A3AFF>" +
            PlayerPrefs.GetInt("quizWrongCnt") + "</color>/" + 
            (PlayerPrefs.GetInt("quizRightCnt") + PlayerPrefs.GetInt("quizWrongCnt"));

        source = Camera.main.GetComponent<AudioSource>();
        uiEffectSource = GetComponent<AudioSource>();
        // uiEffectSource and startSource are the same AudioSource component.
        startSource = GetComponent<AudioSource>();
        optionPopup.SetActive(false);
        recordPopup.SetActive(false);
        slider.value = volumeScale;
        effectSlider.value = effectVolumeScale;

    }
    void Update()
    {
        SoundCtrl();
    }
    public void OnStartButtonClicked()
    {
        startSource.clip = uiStartSound;
        startSource.Play();
        // The quiz list, hints and answers are built for the current QuizBox.level before the
        // scene changes half a second later.
        quizBox.QuizListCreate(QuizBox.level);
        quizBox.HintCreate(QuizBox.level);
        quizBox.AnswerCreate(QuizBox.level);
        Invoke("goToNextScene", 0.5f);
        
    }

    public void OnOptionButtonClicked()
    {
        uiEffectSource.PlayOneShot(uiOptionSound, 0.1f);
        optionPopup.SetActive(true);
    }
    public void OnRecordButtonClicked()
    {
        uiEffectSource.PlayOneShot(uiOptionSound, 0.1f);
        recordPopup.SetActive(true);
    }
    public void OnOkButtonClicked()
    {
        uiEffectSource.PlayOneShot(uiOkExitSound, 0.1f);
        // Only OK saves the slider into volumeScale; until then, SoundCtrl previews it live.
        volumeScale = slider.value;
        source.volume = volumeScale;
        optionPopup.SetActive(false);
    }

    public void OnCancelButtonClicked()
    {
        uiEffectSource.PlayOneShot(uiOkExitSound, 0.1f);
        // Restoring the slider is enough: the next SoundCtrl call puts the saved volume back on
        // the music source.
        slider.value = volumeScale;
        optionPopup.SetActive(false);
    }

    public void OnResetButtonClicked()
    {
        uiEffectSource.PlayOneShot(uiOkExitSound, 0.1f);
        // TotalCoin is not deleted, so the coin total survives a reset; the rebuilt labels read 0.
        PlayerPrefs.DeleteKey("HighScore");
        PlayerPrefs.DeleteKey("quizRightCnt");
        PlayerPrefs.DeleteKey("quizWrongCnt");
        highScoreLabel.text = "<color=black>최고 기록 : </color> " + "<color=#F242C1FF>" + PlayerPrefs.GetInt("HighScore") + "</color>m";
        quizRightCntLabel.text = "<color=black>정답 횟수 : </color> " + "<color=#2433C5FF>" + PlayerPrefs.GetInt("quizRightCnt") + "</color>/" +
            (PlayerPrefs.GetInt("quizRightCnt") + PlayerPrefs.GetInt("quizWrongCnt"));
        quizWrongCntLabel.text = "<color=black>오답 횟수 : </color> " + "<color=#DB3A3AFF>" + PlayerPrefs.GetInt("quizWrongCnt") + "</color>/" +
            (PlayerPrefs.GetInt("quizRightCnt") + PlayerPrefs.GetInt("quizWrongCnt"));
    }
    public void OnExitButtonClicked()
    {
        uiEffectSource.PlayOneShot(uiOkExitSound, 0.1f);
        recordPopup.SetActive(false);
    }

    void SoundCtrl()
    {
        // Re-applied every frame, so the music volume follows the slider even while the option
        // popup is open.
        slider.minValue = 0.0f;
        slider.maxValue = 1.0f;

        source.volume = slider.value;
    }
    public void SetEffectVol(float effectVol)
    {
        // Writes the mixer's exposed EffectVol parameter and remembers it for the slider on the
        // next Start.
        masterMixer.SetFloat("EffectVol", effectVol);
        effectVolumeScale = effectVol;
    }
    public void CallToggleSound()
    {
        uiEffectSource.PlayOneShot(uiToggleSound, 0.1f);
    }
    void goToNextScene()
    {
        SceneManager.LoadScene("CharSelect");
    }
}
