/*
 * Plays stage 3 from room 4 through to the clear popup and checks that stage 4 then starts with
 * working arrows. It also checks that an item popup combines only with its partner. The helpers
 * share two fields: gm is the current game manager, and layout is whatever room, close-up or popup
 * was loaded last. Tap and O look names up under that layout, so a Loaded call must follow every
 * action that changes the screen. Bag finds a slot by the item stored in it, and Arrow waits
 * before each press.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Stages played from their start room by the rooms' own taps, across rooms, close-ups and popups.</summary>
public class StageTests : GameTest
{
    GameManager gm;
    /// <summary>
    /// Replaced by every Loaded call; all name lookups resolve against it.
    /// </summary>
    Component layout;

    /// <summary>
    /// Transform.Find searches only direct children unless given a path. A missing child makes
    /// .gameObject throw, failing the test at that tap.
    /// </summary>
    GameObject O(string n) => layout.transform.Find(n).gameObject;
    void Tap(string n, int frames = 40) => GameScene.Tap(O(n), frames);

    /// <summary>A tap on the bag slot that holds item.</summary>
    void Bag(int item)
    {
        // Slots 1 to 6 are scanned for the first whose stored item matches, so Bag(7) taps
        // whichever slot holds item 7. First throws if the item is not in the bag.
        GameScene.Tap(gm.itemButton[Enumerable.Range(1, 6).First(i => UserData.GetItemNumber(i) == item)].gameObject, 1);
    }

    /// <summary>The layout a tap or an arrow loaded under parent, its script on the prefab.</summary>
    void Loaded<T>(GameObject parent, string[] hidden, params string[] built) where T : Component
    {
        layout = GameScene.Place<T>(parent, hidden, built);
        // The clone name is derived from the script type: Room4Controller expects "Room4(Clone)"
        // and DetailPadlockQuestController expects "Detail_PadlockQuest(Clone)".
        Assert.Contains(typeof(T).Name.Replace("Controller", "").Replace("Detail", "Detail_") + "(Clone)", layout.name);
    }

    /// <summary>The arrow the room shows, pressed once the last press has worn off.</summary>
    void Arrow(string button, Action press)
    {
        Assert.True(gm.GO[button].activeSelf);
        EngineHost.RunSeconds(0.7f);
        press();
    }

    /// <summary>From the snow mountain (room 3) left to the lake (room 1).</summary>
    void ToTheLake()
    {
        Arrow("LeftButton", gm.OnClickLeftButton);
        Loaded<Room2Controller>(gm.room, Room1To5Tests.Hidden2);
        Arrow("LeftButton", gm.OnClickLeftButton);
        Loaded<Room1Controller>(gm.room, Room1To5Tests.Hidden1);
    }

    /// <summary>From the lake right to the snow mountain and through its hole into the cave (room 4).</summary>
    void ToTheCave()
    {
        Arrow("RightButton", gm.OnClickRightButton);
        Loaded<Room2Controller>(gm.room, Room1To5Tests.Hidden2);
        Arrow("RightButton", gm.OnClickRightButton);
        Loaded<Room3Controller>(gm.room, Room1To5Tests.Hidden3);
        Tap("SnowMountainHole");
        Loaded<Room4Controller>(gm.room, Room1To5Tests.Hidden4);
    }

    [Fact]
    public void Stage3PlaysThroughByCombiningRodAndBaitThenTheNextStageMoves()
    {
        // OpenStage starts at 3 so that clearing the stage can be seen to raise it to 4 at the
        // end.
        gm = GameScene.Game(3);
        UserData.SetInt("OpenStage", 3);
        Loaded<Room4Controller>(gm.room, Room1To5Tests.Hidden4);
        Tap("Fire");
        gm.HideTapText();
        Bag(7);
        Tap("Hole");
        gm.HideTapText();
        Tap("HoleShine");
        Loaded<Room5Controller>(gm.room, Room1To5Tests.Hidden5);
        // Four door taps in order. The room is reloaded only while the player is still in room 5,
        // so the last tap leaves for room 6.
        foreach (string door in new[] { "Right", "Left", "Left", "Right" })
        {
            Tap(door);
            if (UserData.nowRoomNumber == 5) Loaded<Room5Controller>(gm.room, Room1To5Tests.Hidden5);
        }
        // Hidden6 is kept as one space-separated string, unlike the other hidden lists, so it is
        // split here.
        string[] hidden6 = Room6To11Tests.Hidden6.Split(' ');
        Loaded<Room6Controller>(gm.room, hidden6);
        Tap("Blanket");
        gm.HideTapText();
        Tap("PadlockQuest1");
        // The padlock close-up builds its four panels and hides nothing.
        Loaded<DetailPadlockQuestController>(gm.detail, new string[0], "Panel1", "Panel2", "Panel3", "Panel4");
        // Tap counts per panel (3, 2, 3, 1) set the combination entered before OK.
        foreach (var (panel, times) in new[] { (1, 3), (2, 2), (3, 3), (4, 1) })
            for (int i = 0; i < times; i++) Tap("Panel" + panel, 2);
        // Two OK taps pass before the room is loaded again.
        Tap("ButtonOK", 2);
        Tap("ButtonOK", 2);
        Loaded<Room6Controller>(gm.room, hidden6);
        Tap("PadlockQuest2");
        gm.HideTapText();
        Assert.True(GameScene.InBag(8) && GameScene.InBag(9));
        Arrow("DownButton", gm.OnClickDownButton);
        Loaded<Room5Controller>(gm.room, Room1To5Tests.Hidden5);
        Arrow("DownButton", gm.OnClickDownButton);
        Loaded<Room4Controller>(gm.room, Room1To5Tests.Hidden4);
        Arrow("DownButton", gm.OnClickDownButton);
        Loaded<Room3Controller>(gm.room, Room1To5Tests.Hidden3);
        Tap("Scarf");
        gm.HideTapText();
        ToTheLake();
        Bag(6);
        Tap("LakeHole1");
        // Nine seconds let the lake-hole sequence finish before the walk back.
        EngineHost.RunSeconds(9);
        ToTheCave();
        Bag(8);
        Tap("Boss1");
        gm.HideTapText();
        Tap("Boss2");
        // The second boss tap leaves three tap texts, and each must be dismissed.
        for (int i = 0; i < 3; i++) gm.HideTapText();

        // The bait's popup, opened from the bag; choosing the rod combines the two.
        Bag(10);
        // The first tap selects the bait; the second opens its popup.
        Bag(10);
        Loaded<GetItemController>(gm.popup, new string[0]);
        Assert.Equal(gm.itemSetting.GetItemData(10).itemName, O("ItemName").GetComponent<TextMeshProUGUI>().text);
        // Tapping the rod while the bait popup is open replaces both items with item 11.
        Bag(9);
        Assert.True(GameScene.InBag(11) && !GameScene.InBag(9) && !GameScene.InBag(10));
        Assert.Equal("SynthesisItemFishingSet", gm.tapTextData.id);
        gm.HideTapText();
        Assert.False(UserData.showPopup);

        Arrow("DownButton", gm.OnClickDownButton);
        Loaded<Room3Controller>(gm.room, Room1To5Tests.Hidden3);
        ToTheLake();
        Tap("LakeHole2");
        // The lake close-up opens with its fish, hit and key parts hidden.
        Loaded<DetailLakeHoleController>(gm.detail, new[] { "FishShadow", "Fishing", "Hit", "Key", "MoldKey1", "MoldKey2", "MoldKey3", "MoldKey4" });
        Bag(11);
        Tap("Ripple");
        // A pause between the ripple and the fish tap.
        EngineHost.RunSeconds(1.5f);
        Tap("Fish");
        gm.HideTapText();
        Tap("ButtonBatsu", 2);
        Loaded<Room1Controller>(gm.room, Room1To5Tests.Hidden1);
        ToTheCave();
        Bag(12);
        Tap("Fire");
        // Using item 12 at the fire clears the stage, which raises OpenStage and spawns the clear
        // popup.
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(4, UserData.GetInt("OpenStage"));
        Assert.NotNull(gm.popup.transform.Find("Clear(Clone)"));

        // The result screen's Next: stage 4 starts with no popup open, so its arrows move.
        var result = GameScene.Layout<ResultManager>(new GameObject("CanvasClear"));
        // Two frames let the result screen start before Next is pressed. Game(4) then picks up the
        // new stage's manager.
        EngineHost.RunFrames(2);
        result.OnClickButtonNext();
        EngineHost.Frame();
        gm = GameScene.Game(4);
        Loaded<Room4Controller>(gm.room, Room1To5Tests.Hidden4);
        Arrow("DownButton", gm.OnClickDownButton);
        Loaded<Room3Controller>(gm.room, Room1To5Tests.Hidden3);
    }

    [Fact]
    public void ItemPopupCombinesOnlyWithThePartnerAndCloses()
    {
        gm = GameScene.Game(7);
        // Items 16 and 17 are partners that combine into 18, while 4 is unrelated.
        foreach (int item in new[] { 16, 4, 17 }) gm.GetItem(item, false);
        Bag(16);
        Bag(16);
        Loaded<GetItemController>(gm.popup, new string[0]);
        Bag(4);   // the ax is no partner of the slingshot: it is only selected
        // One frame lets the selection settle before it is read.
        EngineHost.Frame();
        Assert.Equal(4, UserData.selectedItem);
        Assert.True(GameScene.InBag(16) && GameScene.InBag(4) && GameScene.InBag(17) && UserData.showPopup);
        Bag(17);
        Assert.True(GameScene.InBag(18) && GameScene.InBag(4) && !GameScene.InBag(16) && !GameScene.InBag(17));
        Assert.Equal("SynthesisItemPachinkoSet", gm.tapTextData.id);
        gm.HideTapText();
        Bag(4);
        Bag(4);
        Loaded<GetItemController>(gm.popup, new string[0]);
        // Closing destroys the popup clone, leaving its parent empty and showPopup cleared.
        Tap("ButtonBatsu", 2);
        Assert.Equal(0, gm.popup.transform.childCount);
        Assert.False(UserData.showPopup);
    }
}
