/*
 * Tests the edge cases and branches behind each screen's jobs, through the same Play helper and
 * the shared statics and PlayerPrefs. There are four classes: title, runner, stage end and quiz.
 * They check boundaries (9999 coins, lanes at -2 and 2, twenty letters, five busters), cancel and
 * skip paths, repeated actions, and delays timed one frame either side. Each test sets the records
 * and statics it reads before loading its scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules and branches the title screen's jobs rest on.</summary>
public class TitleRuleTests
{
    [Fact]
    public void TotalCoinsBelow10000AreShownPlain()
    {
        // Below 10000 the total has no colour tag.
        PlayerPrefs.SetInt("TotalCoin", 9999);
        Play.Load("Title");
        Assert.Equal("9999", Play.Text("TotalCoin"));
    }

    [Fact]
    public void CancelPutsTheKeptVolumeBack()
    {
        // Cancel puts the camera volume back to the kept 0.3 and leaves volumeScale unchanged,
        // unlike Ok.
        TitleController.volumeScale = 0.3f;
        Play.Load("Title");
        Play.Click("Option");
        Play.Set("Volume", 0.9f);
        Assert.Equal(0.9f, Camera.main.GetComponent<AudioSource>().volume);
        Play.Click("Cancel");
        Assert.Equal(0.3f, Camera.main.GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, TitleController.volumeScale);
    }

    [Fact]
    public void OnlyAChangeOfLevelMakesASound()
    {
        QuizBox.level = 3;
        Play.Load("Title");
        // Loading at level 3 turns Hard on without a sound. A direct QuizLevelCall for the same
        // level also stays silent. Only the change to Normal sets level 2 and plays "toggle".
        Assert.True(GameObject.Find("Hard").GetComponent<Toggle>().isOn);
        Assert.Empty(Play.Sounds);
        GameObject.Find("TitleController").GetComponent<TitleController>().quizBox.QuizLevelCall(true);
        Assert.Empty(Play.Sounds);
        GameObject.Find("Normal").GetComponent<Toggle>().isOn = true;
        Assert.Equal(2, QuizBox.level);
        Assert.Equal(new[] { "toggle" }, Play.Sounds);
    }

    [Fact]
    public void StartingTwiceDoesNotAppendTheLists()
    {
        QuizBox.level = 1;
        Play.Load("Title");
        // A second Start within the delay still leaves 155 entries in each level-1 list, so the
        // lists are rebuilt, not appended to.
        Play.Click("Start");
        Play.Click("Start");
        Assert.Equal(new[] { 155, 155, 155 }, new[] { QuizBox.qListBox.Count, QuizBox.hListBox.Count, QuizBox.answerList.Count });
    }

    [Fact]
    public void BackReturnsToTheTitleAfterItsSound()
    {
        Play.Load("CharSelect");
        // Back plays its sound at once. The scene is still CharSelect 19 frames after the click
        // and Title by 21.
        Play.Click("Back");
        Assert.Contains("back", Play.Sounds);
        Play.Wait(0.36f);
        Assert.Equal("CharSelect", Play.Scene);
        Play.Wait(0.04f);
        Assert.Equal("Title", Play.Scene);
    }
}

/// <summary>The runner's rules: lanes, jumps, stun, the flyer and the pickups.</summary>
public class RunnerRuleTests
{
    [Fact]
    public void LanesStopAtMinusTwoAndTwo()
    {
        NejikoController runner = Play.Stage(1);
        // From 0, the three lefts stop at -2, and only two of them play "lane". The five rights
        // from -2 stop at 2.
        for (int i = 0; i < 3; i++) Play.Key("left");
        Play.Wait(1.5f);
        Assert.Equal(-2, runner.transform.position.x, 1);
        Assert.Equal(2, Play.Sounds.Count(s => s == "lane"));
        for (int i = 0; i < 5; i++) Play.Click("Right");
        Play.Wait(1.5f);
        Assert.Equal(2, runner.transform.position.x, 1);
    }

    [Fact]
    public void ARunnerChangesLaneOnTheGroundOnlyAndTheFlyerAtAnyHeight()
    {
        // Character 2 in the air ignores Left and stays at x 0. Reloading with character 4, the
        // flyer, lets it change lane at height 1.
        NejikoController runner = Play.Stage(2);
        Play.Key("space");
        Play.Wait(0.1f);
        Play.Click("Left");
        Play.Wait(1);
        Assert.Equal(0, runner.transform.position.x, 2);
        NejikoController flyer = Play.Stage(4);
        flyer.transform.position = new Vector3(0, 1, flyer.transform.position.z);
        Play.Wait(0.02f);
        Play.Click("Left");
        Play.Wait(1);
        Assert.Equal(-1, flyer.transform.position.x, 1);
    }

    [Fact]
    public void InputAndHitsAreIgnoredWhileStunned()
    {
        NejikoController runner = Play.Stage(1);
        // During the stun the keys are ignored: y stays 0 and, later, x is still 0. The second
        // robot leaves the lives at 2, and they drop to 1 only once the stun has ended.
        Play.Robot();
        Play.Key("left");
        Play.Key("space");
        Play.Wait(0.1f);
        Assert.Equal(0, runner.transform.position.y);
        Play.Robot();
        Assert.Equal(2, runner.Life());
        Play.Wait(0.5f);
        Assert.Equal(1, runner.Life());
        Play.Wait(1.5f);
        Assert.Equal(0, runner.transform.position.x, 2);
    }

    [Fact]
    public void TheFlyerStopsPastItsPointAndAJumpSetsItFlyingOn()
    {
        // The seed fixes the random values. The loop pushes the flyer 5 units a frame, up to 70
        // times, until speedZ reaches 0. It then holds its z, and Jump sets speedZ to 10 and
        // carries it more than 5 units on.
        Random.InitState(1);
        NejikoController flyer = Play.Stage(4);
        for (int i = 0; i < 70 && flyer.speedZ > 0; i++)
        {
            flyer.transform.position = flyer.transform.position + new Vector3(0, 0, 5);
            Play.Wait(0.02f);
        }
        float z = flyer.transform.position.z;
        Play.Wait(0.5f);
        Assert.Equal(z, flyer.transform.position.z);
        Assert.Equal(0, flyer.speedZ);
        Play.Click("Jump");
        Play.Wait(1);
        Assert.Equal(10, flyer.speedZ);
        Assert.True(flyer.transform.position.z > z + 5);
    }

    [Fact]
    public void TheSixthBusterAddsNoSpeedAndFiveSecondsAfterTheLastTheSpeedsAreAsBefore()
    {
        // Six busters arrive 0.4 s apart. For character 2, each of the first five adds 2 (speed +
        // 10) and the sixth adds nothing, so the fever text shows 5. The raised speed holds 4.4 s
        // after the loop and is gone 0.4 s later, with acceleration, text and FeverImage reset.
        NejikoController runner = Play.Stage(2);
        float speed = runner.speedZ, acceleration = runner.accelerationZ;
        for (int i = 0; i < 6; i++)
        {
            Play.Ahead(Play.Spawner.busterItem);
            Play.Wait(0.4f);
        }
        Assert.Equal(speed + 5 * 2, runner.speedZ);
        Assert.Contains(">5</size>", Play.Text("FeverText"));
        Play.Wait(4.4f);
        Assert.Equal(speed + 5 * 2, runner.speedZ);
        Play.Wait(0.4f);
        Assert.Equal(speed, runner.speedZ);
        Assert.Equal(acceleration, runner.accelerationZ);
        Assert.Equal("", Play.Text("FeverText"));
        Assert.False(Play.Active("FeverImage"));
    }

    [Fact]
    public void TheBigItemsSizeReturnsAfterThreeSeconds()
    {
        NejikoController runner = Play.Stage(1);
        // The big item scales the collider radius by 1.2, from 0.7 to 0.84. After about 3 s the
        // scale returns to 1 and the radius to 0.7.
        Play.Ahead(Play.Spawner.bigItem);
        Play.Wait(2.9f);
        Assert.Equal(0.84f, runner.GetComponent<CharacterController>().radius);
        Play.Wait(0.2f);
        Assert.Equal(1, runner.transform.localScale.x);
        Assert.Equal(0.7f, runner.GetComponent<CharacterController>().radius);
    }

    [Fact]
    public void NoMoreThanTwentyLettersAreKept()
    {
        Play.Stage(1);
        // After 21 letter pickups the list holds 20, with "T" last.
        for (int i = 0; i < 21; i++)
        {
            Play.Ahead(Play.Spawner.qItemList[i]);
            Play.Wait(0.04f);
        }
        Assert.Equal(20, NejikoController.answerList.Count);
        Assert.Equal("T", NejikoController.answerList.Last());
    }

    [Theory]
    [InlineData("BOOK", new[] { "B", "O", "O", "K" })]
    [InlineData("ICE CREAM", new[] { "I", "C", "E", "C", "R", "E", "A", "M" })]
    public void LettersSpawnInTheWordsOrderAndStopOnceItIsDone(string word, string[] letters)
    {
        // The seed fixes the spawner's draws. Starting SpawnItem 300 times spawns each letter of
        // the word once in order, skipping the space in "ICE CREAM", with no letters after that.
        // Coins still spawn.
        Random.InitState(3);
        Play.Stage(1, word);
        SpawnerItem spawner = Play.Spawner;
        for (int i = 0; i < 300; i++) spawner.StartCoroutine(spawner.SpawnItem());
        Assert.Equal(letters, Object.FindObjectsOfType<Item>().Select(item => item.gameObject.tag));
        Assert.True(Object.FindObjectsOfType<ItemCoin>().Length > 0);
    }
}

/// <summary>The rules of a stage's end: records, coins and the ad.</summary>
public class StageEndRuleTests
{
    [Fact]
    public void TheHighScoreIsKeptOnlyWhenBeaten()
    {
        // A short run does not beat 1000, so the saved high score stays.
        PlayerPrefs.SetInt("HighScore", 1000);
        Play.Stage(1);
        Play.LoseAllLives();
        Assert.Equal(1000, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void OnlyThisStagesCoinsGoToTheTotal()
    {
        PlayerPrefs.SetInt("TotalCoin", 500);
        // The 30 coins held at load are left out: only the gain over 30 reaches the total (500 +
        // gained). The 5 set after the load in JobTests counted in full.
        Play.Stage(1, coins: 30);
        Assert.Equal("30", Play.Text("Coin"));
        Play.Ahead(Play.Spawner.coinItem);
        Play.Wait(0.04f);
        int gained = int.Parse(Play.Text("Coin")) - 30;
        Play.LoseAllLives();
        Assert.Equal(500 + gained, PlayerPrefs.GetInt("TotalCoin"));
    }

    [Fact]
    public void ASkippedAdOpensTheQuizWithNoCoins()
    {
        PlayerPrefs.SetInt("TotalCoin", 0);
        Play.Stage(1, coins: 7);
        GameObject.FindWithTag("GameController").GetComponent<GameController>().unityAds.ShowRewardedAd();
        // A skipped ad opens Quiz on the next frame. coinScore stays 7 and TotalCoin stays 0.
        Advertisement.End(ShowResult.Skipped);
        Play.Wait(0.02f);
        Assert.Equal("Quiz", Play.Scene);
        Assert.Equal(7, GameController.coinScore);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoin"));
    }
}

/// <summary>The quiz's rules: tries, the countdown, the tiles and the last stage.</summary>
public class QuizRuleTests
{
    [Fact]
    public void AWrongAnswerBeforeTheCountdownEndsCountsAndLeavesTheQuizOpen()
    {
        PlayerPrefs.SetInt("quizRightCnt", 0);
        PlayerPrefs.SetInt("quizWrongCnt", 0);
        Play.Words("BOOK");
        Play.Load("Quiz");
        // "boot" counts as wrong and does not show the meaning. The quiz stays open, so "book"
        // then counts as right.
        Play.Set("Answer", "boot");
        Play.Click("Submit");
        Assert.Equal(1, PlayerPrefs.GetInt("quizWrongCnt"));
        Assert.DoesNotContain("book", Play.Text("AnswerText"));
        Play.Set("Answer", "book");
        Play.Click("Submit");
        Assert.Equal(1, PlayerPrefs.GetInt("quizRightCnt"));
    }

    [Fact]
    public void AfterTheCountdownAnyAnswerIsWrongAndTheQuizLocks()
    {
        PlayerPrefs.SetInt("quizRightCnt", 0);
        PlayerPrefs.SetInt("quizWrongCnt", 0);
        Play.Words("BOOK");
        GameController.sceneNum = 2;
        Play.Load("Quiz");
        // The load frame plus 14.9 s still reads "1 SECONDS", and 0.1 s later the timer shows the
        // next-stage message.
        Play.Wait(14.9f);
        Assert.Equal("TIMER \n1 SECONDS", Play.Text("Timer"));
        Play.Wait(0.1f);
        Assert.Contains("다음 스테이지", Play.Text("Timer"));
        // After time is up, even "book" counts as wrong while its meaning is shown. The next
        // submit adds nothing, so the counts end at 0 and 1.
        Play.Set("Answer", "book");
        Play.Click("Submit");
        Assert.Contains("book(meaning)", Play.Text("AnswerText"));
        Play.Set("Answer", "boot");
        Play.Click("Submit");
        Assert.Equal(new[] { 0, 1 }, new[] { PlayerPrefs.GetInt("quizRightCnt"), PlayerPrefs.GetInt("quizWrongCnt") });
    }

    [Fact]
    public void AfterTheThirdStageNextOpensTheTitle()
    {
        Play.Words("BOOK");
        // Loading Quiz with sceneNum 4 resets it to 1, and Next then opens Title.
        GameController.sceneNum = 4;
        Play.Load("Quiz");
        Assert.Equal(1, GameController.sceneNum);
        Play.Click("Next");
        Play.Wait(0.42f);
        Assert.Equal("Title", Play.Scene);
    }
}
