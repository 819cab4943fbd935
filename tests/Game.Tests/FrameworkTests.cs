using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The game's framework classes (LayoutController, ClickEvent's pointer events, Sound).</summary>
public class FrameworkTests : GameTest
{
    internal static TitleManager Title()
    {
        TitleManager t = new GameObject("TitleManager").AddComponent<TitleManager>();
        t.soundON = new GameObject("soundON");
        t.soundOFF = new GameObject("soundOFF");
        t.popup = new GameObject("popup");
        EngineHost.RunFrames(2);
        return t;
    }

    internal static AudioSource Bgm(string name)
    {
        // BGM sources are children of Sound/BGM. Find returns null if there is no Sound object,
        // and the chained transform call then throws.
        return GameObject.Find("Sound").transform.Find("BGM/" + name).GetComponent<AudioSource>();
    }

    [Fact]
    public void LayoutRunsWhenItsObjectComesUpAndChangeSceneLoadsTheScene()
    {
        GameObject popup = new GameObject("Popup_Synopsis");
        popup.SetActive(false);
        GameScene.Layout<SynopsisController>(popup);
        EngineHost.RunFrames(2);
        TextMeshProUGUI text = popup.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        Assert.True(string.IsNullOrEmpty(text.text));
        popup.SetActive(true);
        EngineHost.Frame();
        Assert.StartsWith("A white cat", text.text);

        Sound.PlayBGM("Title");
        LayoutController.ChangeScene("HintScene");
        // ChangeScene only queues the load, so the unnamed starting scene stays active until the
        // next frame.
        Assert.Equal("", SceneManager.GetActiveScene().name);
        EngineHost.Frame();
        Assert.Equal("HintScene", SceneManager.GetActiveScene().name);
        Assert.True(popup == null);                      // the old scene's objects are gone
        Assert.True(Bgm("Title").isPlaying);             // the lasting sound object is kept
    }

    [Fact]
    public void TapRunsTheClickEventActionOncePerViewUnlessChainClickIsOn()
    {
        GameObject door = new GameObject("Door"), dial = new GameObject("Dial");
        int doors = 0, dials = 0;
        ClickEvent.SetOnClickEvent(door, () => doors++);
        ClickEvent.SetOnClickEvent(dial, () => dials++, true);
        EngineHost.Frame();
        // The second door tap in the same frame is dropped, while the dial, registered with chain
        // click on, counts both taps.
        GameScene.Tap(door, 0); GameScene.Tap(door, 0);
        GameScene.Tap(dial, 0); GameScene.Tap(dial, 0);
        Assert.Equal(1, doors);
        Assert.Equal(2, dials);
        EngineHost.Frame();                              // taken again from the next frame
        GameScene.Tap(door, 0);
        Assert.Equal(2, doors);

        // nothing is taken while a blackout runs
        GameScene.BlackOut();
        EngineHost.Frame();
        BlackOutController.ToBlack(() => BlackOutController.FromBlack());
        EngineHost.Frame();
        GameScene.Tap(door, 0);
        Assert.Equal(2, doors);
        // Forty frames let the fade to black and back finish, and taps count again after that.
        EngineHost.RunFrames(40);
        GameScene.Tap(door, 0);
        Assert.Equal(3, doors);
    }
}
