using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class UnityAdsHelper : MonoBehaviour
{
    private const string android_game_id = "YOUR_UNITY_ADS_GAME_ID"; //유니티ID
    private const string rewarded_video_id = "rewardedVideo"; //보상형비디오ID

    public GameController gm;
    private int rewardCoinCount; //코인추가용

    // Start is called before the first frame update
    void Start()
    {
        Initialize(); //유니티 광고 초기화
    }

    private void Initialize()
    {
        Advertisement.Initialize(android_game_id); //유니티 광고 초기화                             
    }

    public void ShowRewardedAd()
    {
        // If the video is not ready, nothing happens and the scene stays as it is.
        if (Advertisement.IsReady(rewarded_video_id))//보상형 비디오가 준비되면
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult; //결과 도출
            Advertisement.Show(rewarded_video_id, options); //보상형 비디오 보냄                        
        }
    }

    void HandleShowResult(ShowResult result) //영상 시청 후 호출(reward)
    {
        switch(result) //광고 시청에 대한 결과
        {
            case ShowResult.Finished: //광고를 끝까지 시청했을 경우
                StartCoroutine(RewardCoin());
                break;
            // No reward when the ad is skipped or fails; the player goes straight back to the
            // quiz.
            case ShowResult.Skipped:
            case ShowResult.Failed:
                QuizSceneCall(); 
                break;
        }
    }

    public void QuizSceneCall()
    {
        SceneManager.LoadScene("Quiz");
    }

    // 코루틴을 이용해서 코인의 개수가 늘어나는 것을 표시합니다.
    private IEnumerator RewardCoin()
    {
        gm.coinRewardLabel.gameObject.SetActive(true); //text활성화

        // Adds one coin per pass, so it takes 100 passes and at least one frame each. At 60 fps
        // that is about 1.7 seconds.
        while (rewardCoinCount < 100)
        {
            GameController.coinScore++; //코인값증가
            GameController.totCoin++; //전체코인값 증가
            GameController.stageCoinScore++;
            rewardCoinCount++;
            gm.coinRewardLabel.text = "+100(광고 시청 보상)";

            gm.coinLabel.text = GameController.coinScore.ToString();
            
            yield return new WaitForSeconds(0.01f); //0.01초 대기
        }

        gm.coinRewardLabel.gameObject.SetActive(false); //text비활성화
        // The total is saved only after all 100 coins are added.
        PlayerPrefs.SetInt("TotalCoin", GameController.totCoin); //토탈코인 저장
        if (rewardCoinCount == 100) //다 돌았을때
        {
            QuizSceneCall(); //퀴즈신으로 이동          
        }
    }
}
