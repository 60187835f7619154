using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns quiz letters, booster, size-up and coin pickups ahead of the runner at a random 2 or 3
/// second interval.
/// </summary>
public class SpawnerItem : MonoBehaviour {

    public GameController controller;

    /// <summary>
    /// Must be in the same A to Z order as preObjsText, because a letter's index there picks its
    /// prefab here.
    /// </summary>
    public List<GameObject> qItemList = new List<GameObject>(); //아이템 배열
    public SimpleFollow simpleFollow;

    public GameObject nejiko;
    public GameObject busterItem;
    public GameObject coinItem;
    public GameObject bigItem;

    /// <summary>
    /// Index in templist after the last letter spawned; once it reaches templist.Count, no more
    /// quiz letters are drawn.
    /// </summary>
    private int listIdx; // 맞는 알파벳 퀴즈 list 인덱스

    private bool isCreateItem = true;

    public string[] preObjsText = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

    private List<string> templist = new List<string>();

    private void Awake()
    {
        templist.Clear(); //리스트 초기화
    }

    void Start()
    {
        // Replaces any Inspector value, so pickups are always placed relative to the camera's
        // follow target.
        nejiko = simpleFollow.target;

        string word = QuizBox.qListBox[GM.quizNum]; //스테이지에 해당하는 문자열 가져옴

        for (int i = 0; i < word.Length; i++)
        {
            // Stored as one-character strings so each can be compared with the preObjsText
            // entries.
            templist.Add(word[i].ToString());
        }               
    }

    // Update is called once per frame
    void Update()
    {
        // The flag stays false while a SpawnItem coroutine waits, so only one runs at a time
        // instead of one per frame.
        if (isCreateItem)
        {
            StartCoroutine(SpawnItem()); //프리팹 생성코루틴 시작
        }
    }

    public IEnumerator SpawnItem()
    {
        isCreateItem = false;
        // The integer overload excludes the max, so this is 2 or 3.
        float createTime = Random.Range(2, 4); //2초 또는 3초 랜덤 생성

        ItemCreated(); //프리팹 생성함수

        yield return new WaitForSeconds(createTime); //대기후
        isCreateItem = true; //프리팹 생성코루틴 다시 실행
    }

    private void ItemCreated() //프리팹 생성 함수
    {
        Vector3 SpawnPos;
        int Pos;
        float PosY = 2.0f;
        float PosZ;
        int rand;

        if(listIdx < templist.Count)
        {
            //아이템 선출비율
            //퀴즈아이템 14% 버스터아이템 38% 빅아이템 22%(늘어남) 코인아이템 26%(늘어남)
            rand = Random.Range(1, 50); //1에서 49까지 랜덤한 숫자 
        }
        else
        {
            // Starting at 8 leaves out the quiz range, so over 42 values the odds become booster
            // 18/42, size-up 10/42, coin 14/42.
            rand = Random.Range(8, 50); //8에서 49까지 랜덤한 숫자 
        }

        if (rand >= 1 && rand <= 7) // 1 ~ 7까지               
        {
            //단어 한개가 rand를 통해 선택된 경우                  
            for (int i = listIdx; i < templist.Count; i++)
            {
                for (int idx = 0; idx < preObjsText.Length; idx++)
                {
                    // If no later character matches A to Z, nothing spawns this interval.
                    if (templist[i] == preObjsText[idx])
                    {
                        // Whole lanes -2 to 2, since the max is excluded.
                        Pos = Random.Range(-2, 3); //-2에서 2까지 랜덤하게 생성
                        PosZ = nejiko.transform.position.z + 30.0f;
                        SpawnPos = transform.position + new Vector3(Pos ,PosY, PosZ);
                        // Turned 180 degrees about Y, the same as every other pickup.
                        Instantiate(qItemList[idx], SpawnPos, Quaternion.Euler(0, 180, 0));
                        listIdx = i + 1;
                        return;
                    }
                }
            }
           
        }
        else if (rand >= 8 && rand <= 25)  // 8 ~ 25까지 
        {
            Pos = Random.Range(-2, 3); //-2에서 2까지 랜덤하게 생성
            PosZ = nejiko.transform.position.z + 30.0f;
            SpawnPos = transform.position + new Vector3(Pos, PosY, PosZ);
            Instantiate(busterItem, SpawnPos, Quaternion.Euler(0, 180, 0));
        }
        else if (rand >= 26 && rand <= 35) // 26 ~ 35까지 
        {
            Pos = Random.Range(-2, 3); //-2에서 2까지 랜덤하게 생성
            PosZ = nejiko.transform.position.z + 30.0f;
            SpawnPos = transform.position + new Vector3(Pos, PosY, PosZ);
            Instantiate(bigItem, SpawnPos, Quaternion.Euler(0, 180, 0));
        }
        else if (rand >= 36 && rand <= 49) // 36 ~ 49까지
        {
            Pos = Random.Range(-2, 3); //-2에서 2까지 랜덤하게 생성
            PosZ = nejiko.transform.position.z + 30.0f;
            SpawnPos = transform.position + new Vector3(Pos, PosY, PosZ);
            Instantiate(coinItem, SpawnPos, Quaternion.Euler(0, 180, 0));

        }

    }
}
