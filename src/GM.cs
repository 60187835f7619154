/*
 * On Awake, picks a random quiz index below QuizBox.qListBox.Count, marks the game as started and
 * applies the saved music volume.
 */
using UnityEngine;

public class GM : MonoBehaviour
{
    AudioSource source;
    public static bool isGameStart = false;
    public static int quizNum;
    void Awake()
    {
        quizNum = Random.Range(0, QuizBox.qListBox.Count);
        isGameStart = true;
        source = Camera.main.GetComponent<AudioSource>();
        source.volume = TitleController.volumeScale;
    }
}
