/*
 * Runs the stage's score, life and pause UI for the player that SimpleFollow spawned. Each frame
 * it shows distance as score and shows the player's life. Once life reaches zero, it saves the
 * high score and this stage's coins, disables itself so this happens once, and calls a rewarded ad
 * two seconds later. It also undoes the ItemBig size-up after three seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameController : MonoBehaviour
{
    public Text scoreLabel, coinLabel, coinRewardLabel;
    public LifePanel lifePanel;
    public SimpleFollow simpleFollow;
    public GameObject player;
    public static int sceneNum = 1;
    public static int totCoin;

    public Button pause;
    public Sprite pauseSprite, resumeSprite;

    private AudioSource source;
    public AudioClip pauseResumeSound;
    public AudioClip dieSound;
    private int pauseClick = 2;
    public static int coinScore;
    public static int stageCoinScore;

    public float bigTime;
    public bool isBig;

    public UnityAdsHelper unityAds;

    void Start ()
    {
        // Remembers the coin count at stage start so the death branch can work out this stage's
        // earnings.
        stageCoinScore = coinScore;
        Camera.main.GetComponent<AudioSource>().mute = false;
        totCoin = PlayerPrefs.GetInt("TotalCoin");
        player = simpleFollow.target;
        source = GetComponent<AudioSource>();
        pause.GetComponent<Image>().color = Color.yellow;
        coinLabel.text = coinScore.ToString();
        coinRewardLabel.text = string.Empty;
    }
    
    public void Update ()
    {

        int score = CalcScore();
        scoreLabel.text = score + "m";

        lifePanel.UpdateLife(player.GetComponent<NejikoController>().Life());

        if(player.GetComponent<NejikoController>().Life() <= 0)
        {
            source.PlayOneShot(dieSound, 1.0f);
            enabled = false;
            sceneNum++;
            // Turns the stored start count into this stage's gain: starting with 12 coins and
            // dying with 30 gives 18, which is added to the saved total.
            stageCoinScore = coinScore - stageCoinScore;
            totCoin += stageCoinScore;
            if(PlayerPrefs.GetInt("HighScore") < score)
            {
                PlayerPrefs.SetInt("HighScore", score);
            }
            PlayerPrefs.SetInt("TotalCoin", totCoin);
            Invoke("UnityAdsCall", 2.0f);
            
        }

        BigTime();
        
    }

    void UnityAdsCall()
    {
        unityAds.ShowRewardedAd();
        Camera.main.GetComponent<AudioSource>().mute = true;
    }

    public int CalcScore()
    {
        return (int)player.transform.position.z;
    }
    public void OnClickPause()
    {
        source.PlayOneShot(pauseResumeSound);
        // pauseClick starts at 2, so the first click pauses (even) and the next resumes (odd).
        if (pauseClick % 2 == 0)
        {
            pause.GetComponent<Image>().sprite = resumeSprite;
            pause.GetComponent<Image>().color = Color.green;
            Time.timeScale = 0;
            pauseClick++;
        }
        else
        {
            pause.GetComponent<Image>().sprite = pauseSprite;
            pause.GetComponent<Image>().color = Color.yellow;
            Time.timeScale = 1;
            pauseClick++;
        }
    }

    public void BigTime()
    {
        // Time.time is scaled time, so the three-second window does not run while paused; the
        // reset values are the sizes that ItemBig scales by 1.2.
        if(Time.time - bigTime > 3 && isBig == true)
        {
            player.transform.localScale = new Vector3(1, 1, 1);
            player.GetComponent<CharacterController>().radius = 0.7f;
            player.GetComponent<CharacterController>().height = 0.7f;
            isBig = false;
        }
    }
    
}
