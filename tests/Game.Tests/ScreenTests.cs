/*
 * Tests the screens outside the game scene (hint, ads, game over, result, clear, tutorial). Screen
 * builds a canvas root, adds its layout manager through GameScene.Layout and runs frames so the
 * layout is active. Each test then calls the manager's button handlers and checks the active
 * scene, saved flags and counts, the popups opened, the sounds playing and the lines logged for
 * links and shares.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ScreenTests : GameTest
{
    // The scene's canvas holding the manager T and the objects it looks up; OnActiveLayout has run.
    static T Screen<T>(string canvas, params string[] hidden) where T : LayoutController
    {
        var root = new GameObject(canvas);
        T t = GameScene.Layout<T>(root, hidden);
        Transform share = root.transform.Find("ButtonTwitter");
        // The share component is added only when the canvas has a ButtonTwitter child.
        if (share != null) share.gameObject.AddComponent<SocialConnector.ShareController>();
        EngineHost.RunFrames(2);
        return t;
    }

    static string Text(string name) { return GameObject.Find(name).GetComponent<TextMeshProUGUI>().text; }
    static string Scene() { return SceneManager.GetActiveScene().name; }
    /// <summary>
    /// Finds the AudioSource under the Sound object by a path such as "BGM/game".
    /// </summary>
    static bool Playing(string path) { return GameObject.Find("Sound").transform.Find(path).GetComponent<AudioSource>().isPlaying; }

    // The popup's OK plays the video; the ad SDK reports it watched on later frames.
    static void WatchVideo()
    {
        AdController.ShowMovieAd();
        EngineHost.RunFrames(5);
    }

    [Fact]
    public void HintByProgressUnlocksAfterVideoAndKeepsRoom()
    {
        var gm = GameScene.Game(3);
        FlagModel.SetFlag(FlagModel.Key.UseItemScarf, true);
        UserData.nowRoomNumber = 6;
        // The hint button with room 6 set switches to HintScene after one frame.
        gm.OnClickHintButton();
        EngineHost.Frame();
        Assert.Equal("HintScene", Scene());
        // HintSetting must exist before the hint screen's layout runs.
        new GameObject("HintSetting").AddComponent<HintSetting>();
        var hint = Screen<HintManager>("Canvas", "HintFirst", "HintSecond", "Answer", "Image");
        // Gives the screen a popup parent so the popups it opens can be counted by child index.
        hint.popup = new GameObject("Popup");
        Assert.True(UserData.GetFlag("IsHint"));
        // Opening the hint screen raises showHintCount to 1.
        Assert.Equal(1, UserData.GetInt("showHintCount"));
        Assert.StartsWith("章节 3", Text("StageTitle"));
        hint.ShowHintFirst();
        Assert.Equal("调查洞穴的深处吧", Text("TextFirst"));

        hint.ShowAnswer();                       // locked until the second hint is open
        // Popups pile up under hint.popup: NoMovie is child 0 and ShowMovie is child 1.
        Assert.Equal("Popup_NoMovie(Clone)", hint.popup.transform.GetChild(0).name);
        hint.ShowHintSecond();
        Assert.Equal("Popup_ShowMovie(Clone)", hint.popup.transform.GetChild(1).name);
        Assert.Null(GameObject.Find("HintSecond"));
        WatchVideo();
        // Unlock flags carry the room number, so the hints for room 6 are stored as
        // HintSecondOpen_6 and AnswerOpen_6.
        Assert.True(UserData.GetFlag("HintSecondOpen_6"));
        Assert.Equal("从火堆里拿到火把，用它来点亮洞穴深处吧", Text("TextSecond"));
        Assert.False(UserData.GetFlag("AnswerOpen_6"));
        hint.ShowAnswer();
        // The answer's video popup is the third child, and the second hint opens no further popup
        // once it is unlocked.
        Assert.Equal(3, hint.popup.transform.childCount);
        WatchVideo();
        Assert.True(UserData.GetFlag("AnswerOpen_6"));
        Assert.Contains("右穴→左穴→左穴→右穴", Text("TextAnswer"));
        hint.ShowHintSecond();                   // open now: no popup
        Assert.Equal(3, hint.popup.transform.childCount);
        Assert.NotNull(GameObject.Find("HintSecond"));

        // Back returns to the game scene, where IsHint keeps the room.
        hint.OnClickButtonBack();
        EngineHost.Frame();
        Assert.Equal("GameScene", Scene());
    }

    [Fact]
    public void VideoBeforeGameOverThenContinueKeepsRoomAndShares()
    {
        UserData.nowStageNumber = 4;
        UserData.nowRoomNumber = 6;
        // PausedCount starts at 2 and drops to 1 once the game-over screen appears.
        UserData.SetInt("PausedCount", 2);
        Sound.PlayBGM("game");
        var before = Screen<MovieAdBeforeManager>("CanvasMovieAdBefore");
        Assert.False(Playing("BGM/game"));
        // The pre-ad screen stops the game music and plays the thinking sound.
        Assert.True(Playing("SE/Thinking"));
        before.OnClickButtonOk();
        // Right after OK no scene is active; GameOverScene loads five frames later, once the ad
        // has been watched.
        Assert.Equal("", Scene());
        EngineHost.RunFrames(5);
        Assert.Equal("GameOverScene", Scene());
        Assert.False(AdController.watchMovie);

        var over = Screen<GameOverManager>("CanvasClear");
        Assert.Equal(1, UserData.GetInt("PausedCount"));
        // Logged collects the log output of the action it runs.
        Assert.Contains("share from ButtonTwitter", GameScene.Logged(over.OnClickButtonTwitter));
        over.OnClickButtonContinue();
        EngineHost.Frame();
        Assert.Equal("GameScene", Scene());
        Assert.True(UserData.GetFlag("GameOverContinue"));   // GameManager keeps the room (GameManagerTests)
    }

    [Fact]
    public void ResultNextRetrySelectShareAndNextComic()
    {
        UserData.nowStageNumber = 2;
        ResultManager result = null;
        string log = GameScene.Logged(() => result = Screen<ResultManager>("CanvasClear"));
        // Clearing stage 2 loads the manga for stage 3, plays the manga music and sets PausedCount
        // to -1.
        Assert.Contains("StageManga_3", log);
        Assert.True(Playing("BGM/manga"));
        Assert.Equal(-1, UserData.GetInt("PausedCount"));
        Assert.True(UserData.showMovieFlag);
        Assert.Contains("share from ButtonTwitter", GameScene.Logged(result.OnClickButtonTwitter));

        FlagModel.SetFlag(FlagModel.Key.WoodBoxQuestClear, true);
        UserData.SetItemNumber(1, 3);
        // Next moves to stage 3 and clears that stage's flags and the bag slots.
        result.OnClickButtonNext();
        EngineHost.Frame();
        Assert.Equal("GameScene", Scene());
        Assert.Equal(3, UserData.nowStageNumber);
        Assert.False(FlagModel.GetFlag(FlagModel.Key.WoodBoxQuestClear));
        Assert.Equal(0, UserData.GetItemNumber(1));

        FlagModel.SetFlag(FlagModel.Key.UseItemScarf, true);
        // Retry keeps stage 3 but clears the flags set since.
        Screen<ResultManager>("CanvasClear").OnClickButtonRetry();
        EngineHost.Frame();
        Assert.Equal(3, UserData.nowStageNumber);
        Assert.False(FlagModel.GetFlag(FlagModel.Key.UseItemScarf));

        Screen<ResultManager>("CanvasClear").OnClickButtonSelect();
        EngineHost.Frame();
        Assert.Equal("StageSelectScene", Scene());
    }

    [Fact]
    public void ClearScreenLinksAndBackToTitle()
    {
        var clear = Screen<ClearManager>("CanvasClear");
        string log = GameScene.Logged(() => { clear.OnClickButtonReview(); clear.OnClickOtherApp(); clear.OnClickBanner(); clear.OnClickButtonTwitter(); });
        Assert.Contains("OpenURL: " + URL.GetStoreURL(), log);
        Assert.Contains("OpenURL: " + URL.OtherAppURL(), log);
        Assert.Contains("OpenURL: " + URL.HelpTheCat1URL(), log);
        Assert.Contains("OpenURL: " + URL.GetTwitterURL(), log);
        clear.OnClickButtonTop();
        EngineHost.Frame();
        Assert.Equal("TitleScene", Scene());
    }

    [Fact]
    public void TutorialPagesThenFinishes()
    {
        // Starting stage 1 with false leaves the tutorial popup up and showPopup true.
        var gm = GameScene.Game(1, false);
        Assert.True(UserData.showPopup);
        var tutorial = GameScene.Place<Tutorial1Controller>(gm.popup, "Tutorial2");
        tutorial.OnClickTutorial();
        Assert.Null(GameObject.Find("Tutorial1"));
        Assert.NotNull(GameObject.Find("Tutorial2"));
        Assert.False(UserData.GetFlag("TutorialFinish"));
        // The second tap ends the tutorial: TutorialFinish is set and the popup parent is left
        // empty.
        tutorial.OnClickTutorial();
        EngineHost.Frame();
        Assert.True(UserData.GetFlag("TutorialFinish"));
        Assert.False(UserData.showPopup);
        Assert.Equal(0, gm.popup.transform.childCount);
    }
}
