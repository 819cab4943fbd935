/*
 * Checks GameManager on a scene built by GameScene.Game: which room each stage opens in, the arrow
 * buttons for each code, and moves and close-ups that swap prefab instances under a blackout. It
 * also covers the six-slot item bag with its ItemMax flag, tap-text chains and their rewards,
 * stage and game clear, the hint button, and interstitials at start and after pauses. Rooms,
 * close-ups and pop-ups are found as "(Clone)" children of the manager's container objects. Most
 * steps run a fixed number of frames or seconds so that delayed work has finished before the
 * asserts.
 */
using System.Linq;
using com.norriria.gameworks;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameManagerTests : GameTest
{
    /// <summary>
    /// Looks only at direct children, and gives null instead of throwing so that an absence can be
    /// asserted.
    /// </summary>
    static GameObject In(GameObject parent, string name)
    {
        Transform t = parent.transform.Find(name);
        return t == null ? null : t.gameObject;
    }

    /// <summary>
    /// False both when the sound effect object is missing and when its source is stopped.
    /// </summary>
    static bool SEPlaying(string name)
    {
        GameObject go = GameObject.Find("Sound/SE/" + name);
        return go != null && go.GetComponent<AudioSource>().isPlaying;
    }

    [Fact]
    public void FirstRoomByStageKeptAfterHintOrContinue()
    {
        // Each pair is a stage and the room it opens in: stage 1 opens in room 2, stage 3 in room
        // 4, and stage 6 in room 8.
        foreach (var (stage, room) in new[] { (1, 2), (3, 4), (6, 8) })
        {
            // The engine is reset between rounds because each Game call builds a whole new scene.
            EngineHost.Reset();
            GameManager gm = GameScene.Game(stage, stage != 1);   // the tutorial until it is done
            Assert.Equal(stage == 1, In(gm.popup, "Popup_Tutorial1(Clone)") != null);
            Assert.Equal(room, UserData.nowRoomNumber);
            Assert.NotNull(In(gm.room, "Room" + room + "(Clone)"));
        }
        // Either flag makes the game reopen the saved room, 6 here, instead of stage 3's first
        // room 4, and the flag is cleared once it is used.
        foreach (string flag in new[] { "IsHint", "GameOverContinue" })
        {
            EngineHost.Reset();
            UserData.nowRoomNumber = 6;
            UserData.SetFlag(flag);
            GameManager gm = GameScene.Game(3);
            Assert.NotNull(In(gm.room, "Room6(Clone)"));
            Assert.False(UserData.GetFlag(flag));
        }
    }

    [Fact]
    public void SetArrowShowsButtonsForEachCode()
    {
        GameManager gm = GameScene.Game(1);
        // Each code maps to a left, right, down visibility mask. For example, BL shows left and
        // down, giving 101.
        foreach (var (code, lrd) in new[] { ("L", "100"), ("R", "010"), ("LR", "110"), ("BL", "101"),
            ("BR", "011"), ("A", "111"), ("B", "001"), ("N", "000") })
        {
            gm.SetArrow(code);
            Assert.Equal(lrd, Arrows(gm));
            Assert.True(gm.GO["ArrowButton"].activeSelf);
        }
        // With a close-up open, L shows only the down button, and N still hides all three.
        UserData.isDetail = true;
        gm.SetArrow("L");
        Assert.Equal("001", Arrows(gm));
        gm.SetArrow("N");
        Assert.Equal("000", Arrows(gm));
    }

    /// <summary>
    /// Builds a three-character mask in left, right, down order so one string compare covers all
    /// three buttons.
    /// </summary>
    static string Arrows(GameManager gm)
    {
        return (gm.GO["LeftButton"].activeSelf ? "1" : "0") + (gm.GO["RightButton"].activeSelf ? "1" : "0")
            + (gm.GO["DownButton"].activeSelf ? "1" : "0");
    }

    [Fact]
    public void MovesChangeRoomThroughTheBlackout()
    {
        GameManager gm = GameScene.Game(2);
        GameObject room4 = In(gm.room, "Room4(Clone)");
        // Stage 2 starts in room 4, and down from there leads to room 3.
        gm.OnClickDownButton();
        Assert.True(BlackOutController.isBlackOuting);
        gm.OnClickLeftButton();   // ignored while the first move runs
        EngineHost.RunFrames(5);
        // After five frames the old room still exists, because the swap waits under the blackout.
        Assert.NotNull(room4);
        EngineHost.RunFrames(40);
        Assert.True(room4 == null);
        Assert.Equal(3, UserData.nowRoomNumber);
        Assert.NotNull(In(gm.room, "Room3(Clone)"));
        Assert.False(BlackOutController.isBlackOuting);
        // Left from room 3 goes to room 2, and right from room 2 comes back to room 3.
        gm.OnClickLeftButton();
        EngineHost.RunFrames(45);
        Assert.NotNull(In(gm.room, "Room2(Clone)"));
        gm.OnClickRightButton();
        EngineHost.RunFrames(45);
        Assert.NotNull(In(gm.room, "Room3(Clone)"));
        // Each move replaces the room instance rather than adding one, so only one child remains.
        Assert.Equal(1, gm.room.transform.childCount);
        // Down from room 10 lands in room 8, not a single step down as from room 4 to room 3.
        UserData.nowRoomNumber = 10;
        gm.OnClickDownButton();
        EngineHost.RunFrames(40);
        Assert.Equal(8, UserData.nowRoomNumber);
        Assert.NotNull(In(gm.room, "Room8(Clone)"));
    }

    [Fact]
    public void DetailsOpenStackAndClose()
    {
        GameManager gm = GameScene.Game(2);
        GameObject room = In(gm.room, "Room4(Clone)");
        // The close-up is added under detail while the room instance stays until the close-up is
        // closed.
        gm.ShowDetail("Mural");
        EngineHost.RunFrames(40);
        GameObject mural = In(gm.detail, "Detail_Mural(Clone)");
        Assert.NotNull(mural);
        UserData.isDetail = true;
        gm.ShowDetailPop("StatueQuest");
        EngineHost.RunFrames(40);
        Assert.NotNull(In(gm.detail2, "Detail_StatueQuest(Clone)"));
        Assert.NotNull(mural);
        UserData.isDetail2 = true;
        // A tap text is opened here so the next close is also seen to hide TextArea.
        gm.ShowTapText("QuestClear");
        gm.OnClickDownButton();   // HideDetail2: close-up reloaded, pop-up gone
        EngineHost.RunFrames(40);
        Assert.Equal(0, gm.detail2.transform.childCount);
        // Closing the pop-up close-up reloads the first one: the old Mural instance is destroyed
        // and a new one is made.
        Assert.True(mural == null);
        Assert.NotNull(In(gm.detail, "Detail_Mural(Clone)"));
        Assert.False(UserData.isDetail2);
        Assert.False(gm.GO["TextArea"].activeSelf);
        EngineHost.RunFrames(5);
        gm.OnClickDownButton();   // HideDetail: room rebuilt
        EngineHost.RunFrames(40);
        Assert.Equal(0, gm.detail.transform.childCount);
        Assert.False(UserData.isDetail);
        // Closing the last close-up destroys the earlier room 4 instance and builds a fresh one,
        // and the room number is kept.
        Assert.True(room == null);
        Assert.NotNull(In(gm.room, "Room4(Clone)"));
        Assert.Equal(4, UserData.nowRoomNumber);
    }

    [Fact]
    public void ItemBagGetsSelectsUsesAndLoses()
    {
        GameManager gm = GameScene.Game(1);
        // With the default arguments the pop-up shows, UserData.showPopup is set, and the item
        // goes to the first empty slot, slot 1.
        gm.GetItem(3);
        Assert.Equal(3, UserData.GetItemNumber(1));
        Assert.NotNull(In(gm.popup, "Popup_GetItem(Clone)"));
        Assert.True(UserData.showPopup);
        Assert.True(gm.GO["Item_1"].activeSelf);
        gm.HidePopup();
        EngineHost.Frame();
        // Items 5 to 9, with no pop-up, fill slots 2 to 6. Filling the sixth slot sets ItemMax.
        foreach (int item in new[] { 5, 6, 7, 8, 9 }) gm.GetItem(item, false);
        Assert.Equal(0, gm.popup.transform.childCount);
        Assert.Equal(9, UserData.GetItemNumber(6));
        Assert.True(FlagModel.GetFlag(FlagModel.Key.ItemMax));
        gm.GetItem(12, false);   // bag full: nothing stored
        Assert.Equal(6, UserData.GetInt("ItemCount"));
        Assert.DoesNotContain(12, new[] { 1, 2, 3, 4, 5, 6 }.Select(UserData.GetItemNumber));

        // Slots hold 3, 5, 6, 7, 8, 9, so tapping ItemButton2 selects item 5. One frame is enough
        // because no blackout runs.
        GameScene.Tap(gm.itemButton[2].gameObject, 1);
        Assert.Equal(5, UserData.selectedItem);
        Assert.True(gm.GO["ItemSelect_2"].activeSelf);
        Assert.False(gm.GO["ItemSelect_1"].activeSelf);
        GameScene.Tap(gm.itemButton[2].gameObject, 1);   // tapped again: its pop-up
        Assert.NotNull(In(gm.popup, "Popup_GetItem(Clone)"));
        Assert.Equal(5, gm.popItemNumber);
        gm.HidePopup();
        gm.UseItem(true);   // kept, only unselected
        Assert.Equal(0, UserData.selectedItem);
        Assert.Equal(5, UserData.GetItemNumber(2));
        // Slot 2 is selected again so that UseItem with no argument consumes it: the slot empties,
        // its icon hides, and ItemMax clears.
        GameScene.Tap(gm.itemButton[2].gameObject, 1);
        gm.UseItem();
        Assert.Equal(0, UserData.GetItemNumber(2));
        Assert.False(gm.GO["Item_2"].activeSelf);
        Assert.False(FlagModel.GetFlag(FlagModel.Key.ItemMax));
        gm.GetItem(12, false);   // into the freed slot
        Assert.Equal(12, UserData.GetItemNumber(2));
        // LostItem takes an item number, not a slot. Item 8 was in slot 5, so that slot empties
        // and ItemCount drops from 6 to 5.
        gm.LostItem(8);
        Assert.Equal(0, UserData.GetItemNumber(5));
        Assert.Equal(5, UserData.GetInt("ItemCount"));
    }

    [Fact]
    public void NewStageBagCountsFromEmpty()
    {
        GameManager gm = GameScene.Game(1);
        gm.GetItem(1, false);
        FlagModel.AllDelete();   // a stage started again from the stage list
        UserData.Initialization();
        foreach (int item in new[] { 2, 3, 4, 5, 6 }) gm.GetItem(item, false);
        // ItemMax follows the count since Initialization. Five new items leave it unset and the
        // sixth sets it, so the earlier item 1 is not counted.
        Assert.False(FlagModel.GetFlag(FlagModel.Key.ItemMax));
        gm.GetItem(7, false);
        Assert.True(FlagModel.GetFlag(FlagModel.Key.ItemMax));
    }

    [Fact]
    public void TapTextAdvancesAndGivesTheBait()
    {
        GameManager gm = GameScene.Game(3);
        // GetItemBait is a chain of lines, and each HideTapText moves on one line.
        gm.ShowTapText("GetItemBait");
        TextMeshProUGUI text = gm.GO["NText"].GetComponent<TextMeshProUGUI>();
        Assert.True(gm.GO["TextArea"].activeSelf);
        string first = text.text;
        gm.HideTapText();
        Assert.NotEqual(first, text.text);
        // The bait is given on the second advance, not the first: item 10 goes to slot 1, along
        // with its flag and the item_get sound.
        Assert.Equal(0, UserData.GetItemNumber(1));
        gm.HideTapText();
        Assert.Equal(10, UserData.GetItemNumber(1));
        Assert.True(FlagModel.GetFlag(FlagModel.Key.GetItemBait));
        Assert.True(SEPlaying("item_get"));
        // The third advance ends the chain and hides the text area.
        gm.HideTapText();
        Assert.False(gm.GO["TextArea"].activeSelf);
        gm.ShowTapText("GetItemBait");   // a new chain starts from its first line
        Assert.Equal(first, text.text);
    }

    [Fact]
    public void ShowStageClearRaisesOpenStageThenPopupAfterHalfSecond()
    {
        GameManager gm = GameScene.Game(3);
        // OpenStage equal to the current stage means clearing it opens the next stage, so 3
        // becomes 4.
        UserData.SetInt("OpenStage", 3);
        gm.ShowStageClear();
        EngineHost.Frame();
        Assert.Equal(4, UserData.GetInt("OpenStage"));
        Assert.True(UserData.isAnimation);
        // The popup is absent at 0.4 s and present by 0.6 s, so it appears after about half a
        // second, which is also when isAnimation clears.
        EngineHost.RunSeconds(0.4f);
        Assert.Null(In(gm.popup, "Clear(Clone)"));
        EngineHost.RunSeconds(0.2f);
        Assert.NotNull(In(gm.popup, "Clear(Clone)"));
        Assert.True(UserData.showPopup);
        Assert.True(SEPlaying("fanfare"));
        Assert.False(UserData.isAnimation);
        gm.ShowStageClear();   // a stage replayed below the open one opens nothing
        // The stage number is changed after the call and before its delayed part runs, and
        // OpenStage stays at 4.
        UserData.nowStageNumber = 2;
        EngineHost.RunSeconds(1);
        Assert.Equal(4, UserData.GetInt("OpenStage"));
    }

    [Fact]
    public void BossTextEndsInStageClearAndEpilogueInGameClear()
    {
        GameManager gm = GameScene.Game(6);
        UserData.SetInt("OpenStage", 6);
        // With OpenStage 6 on stage 6, one advance of the boss text sets its flag. About 1.7 s
        // later the stage counts as cleared, opening stage 7 and showing Clear.
        gm.ShowTapText("OnClickBossR9St6");
        gm.HideTapText();
        Assert.True(FlagModel.GetFlag(FlagModel.Key.OnClickBossR9St6));
        EngineHost.RunSeconds(1.7f);
        Assert.Equal(7, UserData.GetInt("OpenStage"));
        Assert.NotNull(In(gm.popup, "Clear(Clone)"));

        gm.ShowTapText("Epilogue");
        // Three advances end the Epilogue, which sets GameClear and the Ending manga status within
        // a frame.
        for (int i = 0; i < 3; i++) gm.HideTapText();
        EngineHost.Frame();
        Assert.True(FlagModel.GetFlag(FlagModel.Key.GameClear));
        Assert.Equal("Ending", UserData.mangaStatus);
        // The switch to MangaScene is delayed and is only seen after 1.1 more seconds.
        Assert.NotEqual("MangaScene", SceneManager.GetActiveScene().name);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal("MangaScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HintButtonMovesToHintScene()
    {
        GameManager gm = GameScene.Game(1);
        gm.GetItem(3);   // not while a pop-up is up
        gm.OnClickHintButton();
        EngineHost.Frame();
        Assert.NotEqual("HintScene", SceneManager.GetActiveScene().name);
        // Once the pop-up is hidden, the same press moves to HintScene on the next frame.
        gm.HidePopup();
        gm.OnClickHintButton();
        EngineHost.Frame();
        Assert.Equal("HintScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void InterstitialAfterThreeHintVisitsOrPauses()
    {
        // VideoScript and the ad manager are set up before the game, so the game's start can show
        // an ad.
        new GameObject("VideoScript").AddComponent<VideoScript>();
        SingletonMono<GameAdManager>.Instance.Init();
        // With three hint visits counted, the start of the game shows one interstitial and resets
        // the count to 0.
        UserData.SetInt("showHintCount", 3);
        // Logged captures Console output, which is where the ad lines are written.
        string log = GameScene.Logged(() =>
        {
            GameScene.Game(1);
            EngineHost.RunFrames(3);
        });
        Assert.Equal(0, UserData.GetInt("showHintCount"));
        Assert.Equal(1, Count(log, "[GWADSDK] interstitial"));

        new GameObject("AdController").AddComponent<AdController>();
        // In three pause and resume cycles, the first two add no interstitial. The third adds one
        // and leaves PausedCount at 0.
        for (int i = 1; i <= 3; i++)
        {
            log += GameScene.Logged(() =>
            {
                EngineHost.Pause(true);
                EngineHost.Pause(false);
                EngineHost.RunFrames(3);
            });
            Assert.False(UserData.GetFlag("pause"));
            Assert.Equal(i < 3 ? 1 : 2, Count(log, "[GWADSDK] interstitial"));
        }
        Assert.Equal(0, UserData.GetInt("PausedCount"));
        // The tester line is counted twice, the same as the interstitials shown.
        Assert.Equal(2, Count(log, "Tester インステ表示"));
    }

    /// <summary>
    /// Counts the lines that contain the text, not the total occurrences.
    /// </summary>
    static int Count(string log, string line)
    {
        return log.Split('\n').Count(l => l.Contains(line));
    }
}
