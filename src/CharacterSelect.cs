/*
 * Drives the character-selection scene. Start clears the coin counters and starts the music at the
 * title screen's saved volume. A character button stores its choice in the static charNum and
 * plays that character's clip, and Update loads Main1 once that clip has played past 1.5 seconds.
 * The back button plays its own clip on the same source and returns to the title after 0.4
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class CharacterSelect : MonoBehaviour
{
    private AudioSource source;
    private AudioSource uiCharSelectsource;

    /// <summary>
    /// Read by CharCall and NejikoController to know the chosen character; starts at 1.
    /// </summary>
    public static int charNum = 1;
    public AudioClip uiCharSelectClip1, uiCharSelectClip2, uiCharSelectClip3, uiCharSelectClip4;
    public AudioClip backButtonSound;

    public GameObject char1, char2, char3, char4;
    void Start()
    {
        GameController.coinScore = 0;
        GameController.stageCoinScore = 0;
        source = Camera.main.GetComponent<AudioSource>();
        source.volume = TitleController.volumeScale;
        source.Play();

        uiCharSelectsource = GetComponent<AudioSource>();
    }
    void Update()
    {
        if(uiCharSelectsource.time > 1.5f)
        {
            SceneManager.LoadScene("Main1");
        }
    }
    public void OnClickCharButton(int charNum)
    {
        CharacterSelect.charNum = charNum;
        if(charNum == 1)
        {
            uiCharSelectsource.clip = uiCharSelectClip1;
        }
        else if (charNum == 2)
        {
            uiCharSelectsource.clip = uiCharSelectClip2;
        }
        else if (charNum == 3)
        {
            uiCharSelectsource.clip = uiCharSelectClip3;
        }
        else if (charNum == 4)
        {
            uiCharSelectsource.clip = uiCharSelectClip4;
        }
        uiCharSelectsource.Play();
    }
    public void OnClickBackButton()
    {
        uiCharSelectsource.clip = backButtonSound;
        uiCharSelectsource.Play();
        Invoke("goToTitle", 0.4f);
    }
    void goToTitle()
    {
        SceneManager.LoadScene("Title");
    }
    
}
