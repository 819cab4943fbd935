/*
 * Covers the title, comic and stage select screens. Each test builds a screen's manager on a fresh
 * object, runs a frame or two, then calls its click handlers. It then checks the active scene
 * name, saved flags and values, or the log. Scene loads take effect a frame later, so each click
 * is followed by EngineHost.Frame before the name is read. A restart is simulated by resetting the
 * engine and statics while the saves stay. That is how play counts, opened stages and the sound
 * setting are shown to persist.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The title, the comic (with the synopsis popup) and the stage select screens.</summary>
public class TitleTests : GameTest
{
    static string[] Logged(Action a)
    {
        // Logged returns one string. Splitting on \n and trimming \r yields whole lines, so
        // Assert.Contains on the array matches a full line, not a substring.
        return GameScene.Logged(a).Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
    }

    /// <summary>
    /// Empty while no scene has been loaded, which the tests use to show that a tap changed
    /// nothing.
    /// </summary>
    static string Scene() { return SceneManager.GetActiveScene().name; }

    [Fact]
    public void TitleClearsSessionFlagsPlaysTitleAndCountsPlays()
    {
        // Session flags seeded so the title can be seen to clear them.
        UserData.SetFlag("IsHint");
        UserData.SetFlag("StartGameOverAnimation");
        string[] log = Logged(() => FrameworkTests.Title());
        Assert.False(UserData.GetFlag("IsHint") || UserData.GetFlag("StartGameOverAnimation"));
        Assert.True(FrameworkTests.Bgm("Title").isPlaying);
        // A fresh install counts its first play and opens stage 1.
        Assert.Equal(1, UserData.GetPlayCount());
        Assert.Equal(1, UserData.GetInt("OpenStage"));
        Assert.Contains("[GameAdManager]Remove Banner ad", log);

        // a later run counts on and keeps the stages opened so far
        UserData.SetInt("OpenStage", 3);
        EngineHost.Reset();
        GameScene.ResetStatics();
        FrameworkTests.Title();
        Assert.Equal(2, UserData.GetPlayCount());
        Assert.Equal(3, UserData.GetInt("OpenStage"));
    }

    [Fact]
    public void StartPlaysTheComicOnANewGameAndAsksHowToContinueOnceStarted()
    {
        // On a new game, with GameStart unset, Start goes straight to the comic.
        FrameworkTests.Title().OnClickStart();
        EngineHost.Frame();
        Assert.Equal("MangaScene", Scene());

        // Once GameStart is set, Start also opens the continue popup, and its Continue leads to
        // stage select.
        UserData.SetFlag("GameStart");
        TitleManager t = FrameworkTests.Title();
        t.OnClickStart();
        EngineHost.Frame();
        Assert.Equal("MangaScene", Scene());
        Assert.Equal("Popup_Continue(Clone)", t.popup.transform.GetChild(0).name);
        t.OnClickContinue();
        EngineHost.Frame();
        Assert.Equal("StageSelectScene", Scene());

        // Continue without GameStart falls back to the comic.
        UserData.SetFlag("GameStart", false);
        FrameworkTests.Title().OnClickContinue();
        EngineHost.Frame();
        Assert.Equal("MangaScene", Scene());
    }

    [Fact]
    public void SoundToggleSwitchesBothImagesAndSurvivesARestart()
    {
        TitleManager t = FrameworkTests.Title();
        // Turning sound off mutes the title music rather than stopping it, so it is still playing
        // after a restart.
        t.SoundSwitchChange();
        Assert.False(Sound.isEnable);
        Assert.True(t.soundOFF.activeSelf && !t.soundON.activeSelf);
        Assert.True(FrameworkTests.Bgm("Title").mute);

        EngineHost.Reset();                              // a new app run on the same saves
        GameScene.ResetStatics();
        t = FrameworkTests.Title();
        Assert.False(Sound.isEnable);
        Assert.True(t.soundOFF.activeSelf && !t.soundON.activeSelf);
        Assert.True(FrameworkTests.Bgm("Title").isPlaying && FrameworkTests.Bgm("Title").mute);
        t.SoundSwitchChange();
        Assert.True(Sound.isEnable);
        Assert.True(t.soundON.activeSelf && !t.soundOFF.activeSelf);
        Assert.False(FrameworkTests.Bgm("Title").mute);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        TitleManager t = FrameworkTests.Title();
        // Each of the three link handlers must log its own OpenURL line.
        string[] log = Logged(() => { t.OnClickOtherApp(); t.OnClickBanner(); t.OnClickPrivacyPolicy(); });
        Assert.Contains("OpenURL: " + URL.OtherAppURL(), log);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCat", log);
        Assert.Contains("OpenURL: https://www.games-portal.example/static/PrivacyPolicy.html", log);
    }

    static MangaSceneManager Manga(string status)
    {
        // mangaStatus picks which strip the scene shows and must be set before the layout is
        // built.
        UserData.mangaStatus = status;
        MangaSceneManager m = GameScene.Layout<MangaSceneManager>(new GameObject("CanvasManga"), "ButtonReturn");
        // Two frames let the manager start before any tap.
        EngineHost.RunFrames(2);
        return m;
    }

    [Fact]
    public void OpeningPagesGoNextAndBackThenStartStageOne()
    {
        MangaSceneManager m = Manga("Opening");
        GameScene.Tap(m.GO["ButtonNext"]);
        // Each Next slides the strip 1000 units left, so page n sits at x = -1000n, compared to
        // one decimal place.
        Assert.Equal(-1000f, m.GO["Opening"].transform.localPosition.x, 1);
        Assert.True(m.GO["ButtonReturn"].activeSelf);
        GameScene.Tap(m.GO["ButtonReturn"]);
        Assert.Equal(0f, m.GO["Opening"].transform.localPosition.x, 1);
        Assert.False(m.GO["ButtonReturn"].activeSelf);
        // Five taps reach x = -5000, the last opening page, with no scene loaded yet. The sixth
        // tap starts stage 1.
        for (int i = 0; i < 5; i++) GameScene.Tap(m.GO["ButtonNext"]);
        Assert.Equal(-5000f, m.GO["Opening"].transform.localPosition.x, 1);
        Assert.Equal("", Scene());
        GameScene.Tap(m.GO["ButtonNext"]);
        Assert.Equal(1, UserData.nowStageNumber);
        Assert.Equal("GameScene", Scene());
    }

    [Fact]
    public void EndingGoesToTheClearScreenAfterItsLastPage()
    {
        MangaSceneManager m = Manga("Ending");
        // The ending hides the opening strip and has two pages. One Next reaches -1000 and the
        // next loads the clear scene.
        Assert.False(m.GO["Opening"].activeSelf);
        GameScene.Tap(m.GO["ButtonNext"]);
        Assert.Equal(-1000f, m.GO["Ending"].transform.localPosition.x, 1);
        GameScene.Tap(m.GO["ButtonNext"]);
        Assert.Equal("ClearScene", Scene());
    }

    [Fact]
    public void SynopsisIsInTheDevicesLanguage()
    {
        // GAME_LANGUAGE is read while Initializer runs its first frame. It is cleared in finally
        // so later tests see the default, and the chosen language must outlast it.
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Japanese");
        try
        {
            new GameObject("Initializer").AddComponent<Initializer>();
            EngineHost.Frame();
        }
        finally { Environment.SetEnvironmentVariable("GAME_LANGUAGE", null); }
        GameObject popup = new GameObject("Popup_Synopsis");
        GameScene.Layout<SynopsisController>(popup);
        EngineHost.Frame();
        // Only the opening characters of the synopsis are checked.
        Assert.StartsWith("海賊たち", popup.transform.Find("Text").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void StageSelectIgnoresLockedStagesAndStartsAnOpenOneFresh()
    {
        // Stage 2 is the highest open stage. An item flag, bag slot 1 and a snowman answer are
        // seeded so a fresh start can be seen to reset them.
        UserData.SetInt("OpenStage", 2);
        FlagModel.SetFlag(FlagModel.Key.GetItemAx1, true);
        UserData.SetItemNumber(1, 4);
        UserData.SetSnowmanQuestAnswer(1, 3);
        StageSelectManager s = GameScene.Layout<StageSelectManager>(new GameObject("StageSelectCanvas"));
        EngineHost.RunFrames(2);

        // Stage 3 is locked, so the tap loads nothing and keeps the seeded flag.
        s.OnClickList(3);
        EngineHost.Frame();
        Assert.Equal("", Scene());
        Assert.True(FlagModel.GetFlag(FlagModel.Key.GetItemAx1));

        s.OnClickList(2);
        EngineHost.Frame();
        Assert.Equal("GameScene", Scene());
        Assert.Equal(2, UserData.nowStageNumber);
        Assert.False(FlagModel.GetFlag(FlagModel.Key.GetItemAx1));
        Assert.Equal(0, UserData.GetItemNumber(1));
        // The snowman answer resets to 1, not 0.
        Assert.Equal(1, UserData.GetSnowmanQuestAnswer(1));

        // Back on a newly built select screen returns to the title.
        GameScene.Layout<StageSelectManager>(new GameObject("StageSelectCanvas")).OnClickButtonBack();
        EngineHost.Frame();
        Assert.Equal("TitleScene", Scene());
    }
}
