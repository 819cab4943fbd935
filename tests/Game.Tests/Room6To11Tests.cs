/*
 * Covers rooms 6 to 11 stage by stage, using the same game fixture as the room 1 to 5 tests.
 * Hidden names come as one space-separated string, and extra names list objects the controller
 * makes in code. Text gives the id of the current tap text and Detail gives the name of the newest
 * close-up. Within a test the stage moves on by setting UserData.nowStageNumber and calling
 * gm.ChangeRoom, and Room then finds the rebuilt prefab again, so flags and bag carry over as they
 * would in play. gm and r are shared by every helper and go stale after any rebuild until Room
 * runs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using K = FlagModel.Key;

/// <summary>Rooms 6 to 11 on their stages: objects by stage and flags, items taken and used, close-ups and moves.</summary>
public class Room6To11Tests : GameTest
{
    GameManager gm;
    /// <summary>
    /// The root GameObject of the current room prefab; O searches under it.
    /// </summary>
    GameObject r;

    // The game on stage, back in room as after the hint screen (IsHint keeps the room).
    void Enter<T>(int stage, int room, string hidden, string extra = "") where T : Component
    {
        UserData.nowRoomNumber = room;
        UserData.SetFlag("IsHint", true);
        gm = GameScene.Game(stage);
        // The room's objects are found only after GameScene.Game has built the room chosen by
        // nowRoomNumber and IsHint.
        Room<T>(hidden, extra);
    }

    // The room prefab the game instantiated last, holding extra (names built in code) and hidden.
    void Room<T>(string hidden, string extra = "") where T : Component
    {
        // RemoveEmptyEntries turns the default "" for extra into no names at all instead of one
        // empty name; hidden is split on spaces as it stands.
        r = GameScene.Place<T>(gm.room, hidden.Split(' '), extra.Split(' ', StringSplitOptions.RemoveEmptyEntries)).gameObject;
    }

    GameObject O(string n) => r.transform.Find(n).gameObject;
    bool On(string n) => O(n).activeSelf;
    void Tap(string n, int frames = 40) => GameScene.Tap(O(n), frames);
    /// <summary>
    /// Puts the item in the bag and selects it without tapping, so the next Tap uses it.
    /// </summary>
    void Hold(int item) { gm.GetItem(item, false); UserData.selectedItem = item; }
    static bool F(K k) => FlagModel.GetFlag(k);
    /// <summary>
    /// The tap text's data id, which tests compare with ids such as "GetItemBlanket".
    /// </summary>
    string Text => gm.tapTextData.id;
    /// <summary>
    /// The name of the last child under gm.detail; tests that expect no close-up check childCount
    /// instead, because this needs at least one child.
    /// </summary>
    string Detail => gm.detail.transform.GetChild(gm.detail.transform.childCount - 1).name;

    internal const string Hidden6 = "PadlockQuest1 PadlockQuest2 PadlockQuest3 Blanket Cat TreasureBox1 TreasureBox2 TreasureBox3";

    [Fact]
    public void Room6_BlanketRodPadlockAndTreasureBox()
    {
        const string H = Hidden6;
        Enter<Room6Controller>(3, 6, H);
        // Stage 3 shows the first padlock, the blanket and the cat, but not the opened padlock.
        Assert.True(On("PadlockQuest1") && On("Blanket") && On("Cat") && !On("PadlockQuest3"));
        Tap("Blanket");
        Assert.True(GameScene.InBag(8) && F(K.GetItemBlanket) && !On("Blanket"));
        Assert.Equal("GetItemBlanket", Text);
        Tap("PadlockQuest1");
        Assert.Equal("Detail_PadlockQuest(Clone)", Detail);
        // Sets the padlock quest's flag as solving its close-up would; the room is then rebuilt so
        // it reads the flag.
        FlagModel.SetFlag(K.PadlockQuestClear, true);
        gm.HideDetail();
        Room<Room6Controller>(H);
        Assert.True(On("PadlockQuest2") && !On("PadlockQuest1"));
        Tap("PadlockQuest2");
        // The opened padlock gives item 9 and moves on to PadlockQuest3.
        Assert.True(GameScene.InBag(9) && F(K.GetItemFishingRod) && On("PadlockQuest3"));

        UserData.nowStageNumber = 4;   // the next stage, saves kept; the room is loaded afresh
        gm.ChangeRoom(6);
        Room<Room6Controller>(H);
        // On stage 4 the padlock stays open and the blanket stays gone, because their flags are
        // kept.
        Assert.True(On("PadlockQuest3") && !On("Blanket") && On("TreasureBox1"));
        Tap("TreasureBox1");
        // The treasure box with an empty hand shows only the before-key text.
        Assert.Equal("UseItemKeyBefore", Text);
        Hold(14);
        Tap("TreasureBox1");
        Assert.True(F(K.UseItemKey) && !GameScene.InBag(14) && On("TreasureBox2") && !On("TreasureBox1"));
        Tap("TreasureBox2");
        Assert.True(GameScene.InBag(15) && F(K.GetItemJewel) && On("TreasureBox3"));
    }

    const string H7 = "Stage5 Stage6 Stage7 Sled Knit Cheese Leg2 Face ChildFace FukidashiMeat";
    /// <summary>
    /// Names the four children built in code for stage s; Kids(5) gives "ChildBlue5 ChildYellow5
    /// ChildGreen5 ChildRed5".
    /// </summary>
    static string Kids(int s) => string.Join(" ", new[] { "Blue", "Yellow", "Green", "Red" }.Select(c => "Child" + c + s));

    [Fact]
    public void Room7_NutMeatLogKnitFondueAndRibbon()
    {
        gm = GameScene.Game(5);
        // The left button moves from the stage's first room to room 7, as the next check shows.
        gm.OnClickLeftButton();
        Room<Room7Controller>(H7, Kids(5));
        Assert.Equal(7, UserData.nowRoomNumber);
        Assert.True(On("Stage5") && !On("Stage6"));
        Tap("Nuts");
        Assert.True(GameScene.InBag(17) && F(K.GetItemNut) && !On("Nuts"));

        UserData.nowStageNumber = 6;
        gm.ChangeRoom(7);
        Room<Room7Controller>(H7, Kids(6));
        Tap("ChildCollider");
        Assert.True(On("FukidashiMeat"));
        // With no meat held the child only shows its speech bubble and the before-meat text.
        Assert.Equal("UseItemMeatBefore", Text);
        Hold(23);
        // 400 frames let the meat animation run to the end, after which the sled shows and input
        // is free again.
        Tap("ChildCollider", 400);
        Assert.True(F(K.UseItemMeat) && !GameScene.InBag(23) && On("Sled") && !UserData.isAnimation);
        Assert.Equal("ChildAnimationEnd", Text);
        Tap("Log");
        Assert.True(GameScene.InBag(24) && F(K.GetItemLog) && !On("Log"));
        // Sets the bath statue quest from room 9 as solved, so the rebuilt room 7 shows the snow
        // boss and lets the sled be tapped.
        FlagModel.SetFlag(K.BathStatueQuestClear, true);
        gm.ChangeRoom(7);
        Room<Room7Controller>(H7, Kids(6));
        Assert.True(On("Sled") && !On("ChildCollider") && !On("Log") && On("BossSnowSt6"));
        Tap("Sled", 120);
        Assert.True(F(K.OnClickSled) && !UserData.isAnimation);
        // After the sled ride BossSled stands at local x 400, compared to one decimal place.
        Assert.Equal(400, O("BossSled").transform.localPosition.x, 1);

        UserData.nowStageNumber = 7;
        gm.ChangeRoom(7);
        Room<Room7Controller>(H7, Kids(7));
        Hold(27);
        Tap("Kago", 60);
        // Item 27 on the basket sets UseItemKnit, shows the knit and hands over item 28 in its
        // place.
        Assert.True(F(K.UseItemKnit) && On("Knit") && !On("Kago") && GameScene.InBag(28) && F(K.GetItemKago));
        Hold(31);
        Tap("ReindeerCollider", 240);
        // Item 31 on the reindeer starts a 240-frame animation that ends with its face and second
        // leg showing.
        Assert.True(F(K.UseItemCheeseFondue) && On("Face") && On("Leg2") && !GameScene.InBag(31));
        Tap("ReindeerCollider");
        // Once fed, the reindeer opens the ribbon close-up.
        Assert.Equal("Detail_Ribbon(Clone)", Detail);
    }

    const string H8 = "Snow SnowCollider Button DoorClose Cat DoorOpen Snow1 Snow2 Snow3 Snow4 Smoke1 Smoke2";

    [Fact]
    public void Room8_ButtonShovelPostDoorAndStageClear()
    {
        // Stage 5 opens in room 8, as the next checks show; OpenStage 5 is the base the door clear
        // raises.
        gm = GameScene.Game(5);
        UserData.SetInt("OpenStage", 5);
        Room<Room8Controller>(H8);
        Assert.Equal(8, UserData.nowRoomNumber);
        Assert.True(On("Snow") && On("Snow1") && On("Button") && On("DoorClose") && On("Cat") && !On("DoorOpen"));
        Tap("Post");
        // The post opens no close-up while snow still covers it.
        Assert.Equal(0, gm.detail.transform.childCount);
        Tap("Button");
        Assert.Equal("UseItemPachinkoSetBefore", Text);
        Hold(18);
        // Item 18 on the button plays a 150-frame animation that leaves the button at (110, -60,
        // -20), compared through ToString.
        Tap("Button", 150);
        Assert.True(F(K.UseItemPachinkoSet) && !GameScene.InBag(18) && !UserData.isAnimation);
        Assert.Equal(new Vector3(110, -60, -20).ToString(), O("Button").transform.localPosition.ToString());
        Tap("Button");
        Assert.True(GameScene.InBag(19) && F(K.GetItemButton) && !On("Button"));
        Hold(1);
        // Four shovel taps, each over one frame, are needed before the snow is cleared and the
        // shovel is used up.
        for (int i = 0; i < 4; i++) Tap("SnowCollider", 1);
        Assert.True(UserData.useShovelCount == 4 && F(K.UseItemShovel2) && !GameScene.InBag(1) && !On("SnowCollider") && !On("Snow4"));
        Tap("Post");
        Assert.Equal("Detail_PostQuest(Clone)", Detail);
        gm.HideDetail();
        // Closing the post close-up rebuilds the room, so r is found again before the door tap.
        Room<Room8Controller>(H8);
        Hold(20);
        Tap("DoorClose");
        // Item 20 opens the door; tapping the open door then clears stage 5.
        Assert.True(F(K.UseItemKey2) && !GameScene.InBag(20) && On("DoorOpen") && !On("DoorClose"));
        Tap("DoorOpen");
        Assert.Equal(6, UserData.GetInt("OpenStage"));
        Assert.Equal("Clear(Clone)", gm.popup.transform.GetChild(0).name);

        UserData.nowStageNumber = 6;
        // UseItemLighter stands for the stage 6 fire in room 10, which makes the chimney smoke
        // show here.
        FlagModel.SetFlag(K.UseItemLighter, true);
        gm.HidePopup();
        gm.ChangeRoom(8);
        Room<Room8Controller>(H8);
        Assert.True(On("DoorOpen") && !On("Snow") && On("Smoke1"));
        // Reads the Animator's non-public parameters dictionary through reflection to check that a
        // Move parameter was set on Smoke1.
        var smoke = typeof(Animator).GetField("parameters", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Assert.True(((System.Collections.Generic.Dictionary<string, object>)smoke.GetValue(O("Smoke1").GetComponent<Animator>())).ContainsKey("Move"));
        Tap("Window2");
        // Window2 stores 2 as windowNumber for the window close-up.
        Assert.Equal(2, UserData.windowNumber);
        Assert.Equal("Detail_Window(Clone)", Detail);
        Tap("DoorOpen");
        // On stage 6 the open door leads to room 10, the newest child under gm.room.
        Assert.Equal(10, UserData.nowRoomNumber);
        Assert.Equal("Room10(Clone)", gm.room.transform.GetChild(gm.room.transform.childCount - 1).name);
    }

    const string H9 = "Snow StatueSnow Pachinko Cat1 Cat2 Steam Boss Mouse SledBreak2 StatueWater SledBreak1 Kago FukidashiEgg";

    [Fact]
    public void Room9_PachinkoStatueThawBossEggAndKago()
    {
        gm = GameScene.Game(5);
        // From the first room of stage 5, the right button moves to room 9.
        gm.OnClickRightButton();
        Room<Room9Controller>(H9);
        Assert.True(UserData.nowRoomNumber == 9 && On("Snow") && On("Pachinko") && !On("Cat1"));
        Tap("Base");
        // The statue base gives no close-up on stage 5.
        Assert.Equal(0, gm.detail.transform.childCount);
        Tap("Pachinko");
        Assert.True(GameScene.InBag(16) && F(K.GetItemPachinko) && !On("Pachinko"));

        UserData.nowStageNumber = 6;
        UserData.SetInt("OpenStage", 6);
        gm.ChangeRoom(9);
        Room<Room9Controller>(H9);
        // On stage 6 the first cat shows and the boss does not yet.
        Assert.True(On("Cat1") && !On("Boss"));
        Tap("Base");
        Assert.Equal("Detail_BathStatueQuest(Clone)", Detail);
        FlagModel.SetFlag(K.BathStatueQuestClear, true);
        FlagModel.SetFlag(K.OnClickSled, true);
        gm.HideDetail();
        Room<Room9Controller>(H9);
        // With the statue solved and the sled ridden, the rebuilt room runs a 2.5-second thaw that
        // sets OnWaterSound and SledAnimationEnd and shows the boss.
        EngineHost.RunSeconds(2.5f);
        Assert.True(F(K.OnWaterSound) && F(K.SledAnimationEnd) && On("Cat2") && !On("Cat1") && On("Boss") && On("SledBreak1"));
        Tap("Boss");
        Assert.Equal("OnClickBossR9St6", Text);
        gm.HideTapText();
        // The boss's flag and the rise of OpenStage to 7 come only after its text is closed and
        // two more seconds have passed.
        EngineHost.RunSeconds(2);
        Assert.True(F(K.OnClickBossR9St6) && UserData.GetInt("OpenStage") == 7);

        UserData.nowStageNumber = 7;
        gm.ChangeRoom(9);
        Room<Room9Controller>(H9);
        Tap("Mouse");
        // Without the egg the mouse only shows its speech bubble.
        Assert.True(On("FukidashiEgg"));
        Hold(29);
        Tap("Mouse");
        // Item 29 on the mouse is swapped for item 30 and sets GetItemCheese.
        Assert.True(F(K.UseItemHotEgg) && !GameScene.InBag(29) && GameScene.InBag(30) && F(K.GetItemCheese) && !On("FukidashiEgg"));
        Tap("SledBreak2");
        Assert.True(GameScene.InBag(25) && F(K.GetItemSledBreak) && !On("SledBreak2"));
        Hold(28);
        Tap("Water");
        // Item 28 on the water puts the basket in it, and the basket then opens its close-up.
        Assert.True(F(K.UseItemKago) && !GameScene.InBag(28) && On("Kago"));
        Tap("Kago");
        Assert.Equal("Detail_Kago(Clone)", Detail);
    }

    const string H10 = "Ax Paper Magnet1 Magnet2 Wood FireSmall FireBig Cheese Steam";

    [Fact]
    public void Room10_FireplaceStepsAndFondue()
    {
        // Starts directly in room 10 on stage 6 through Enter's hint-return path.
        Enter<Room10Controller>(6, 10, H10);
        Assert.True(On("Ax") && On("Paper") && On("Magnet1") && !On("Wood") && !On("Magnet2"));
        Tap("Ax");
        Assert.True(GameScene.InBag(Const.ITEM_AX) && F(K.GetItemAx) && !On("Ax"));
        // On stage 6 the first tap on the fireplace takes the paper.
        Tap("InFireplaceCollider");
        Assert.True(GameScene.InBag(Const.ITEM_PAPER) && F(K.GetItemPaper) && !On("Paper"));
        Hold(Const.ITEM_LIGHTER);
        Tap("InFireplaceCollider");
        // The lighter before any firewood gives only a hint text.
        Assert.Equal("UseItemFirewoodBefore1", Text);
        Hold(Const.ITEM_FIREWOOD_2);
        Tap("InFireplaceCollider");
        Assert.True(F(K.UseItemFirewood2) && !GameScene.InBag(Const.ITEM_FIREWOOD_2) && On("Wood") && !On("FireBig"));
        // The lighter is still in the bag from Hold above, so only the selection is changed.
        UserData.selectedItem = Const.ITEM_LIGHTER;
        Tap("InFireplaceCollider");
        Assert.True(F(K.UseItemLighter) && !GameScene.InBag(Const.ITEM_LIGHTER) && On("FireBig"));
        Tap("Refrigerator");
        Assert.Equal("Detail_Refrigerator(Clone)", Detail);

        UserData.nowStageNumber = 7;
        gm.HideDetail();
        Room<Room10Controller>(H10);
        Assert.True(On("Wood") && On("FireSmall") && On("Magnet2") && !On("FireBig") && !On("Ax"));
        // On stage 7 the wood is shown at half alpha until the sled board is burnt.
        Assert.Equal(0.5f, O("Wood").GetComponent<SpriteRenderer>().color.a);
        Tap("InFireplaceCollider");
        Assert.Equal("UseItemSledBreakBefore", Text);
        Hold(Const.ITEM_SLED_BREAK);
        Tap("InFireplaceCollider");
        Assert.True(F(K.UseItemSledBreak) && On("FireBig") && !On("FireSmall") && O("Wood").GetComponent<SpriteRenderer>().color.a == 1);
        Hold(Const.ITEM_POT);
        Tap("OnFireplaceCollider");
        // The pot on the fireplace hides its own collider and shows the cheese.
        Assert.True(F(K.UseItemPot) && !GameScene.InBag(Const.ITEM_POT) && On("Cheese") && !On("OnFireplaceCollider"));
        Hold(Const.ITEM_CHEESE_BLACK);
        Tap("Cheese");
        Assert.True(F(K.UseItemCheese) && On("Steam"));
        Tap("Steam");
        Assert.True(GameScene.InBag(Const.ITEM_CHEESE_FONDUE) && F(K.GetItemCheeseFondue) && !On("Cheese"));
        // Closes the popup left by taking the fondue before the second steam tap.
        gm.HidePopup();
        Tap("Steam");   // taken already: no second fondue
        // Exactly one of bag slots 1 to 6 holds the fondue.
        Assert.Single(Enumerable.Range(1, 6), i => UserData.GetItemNumber(i) == Const.ITEM_CHEESE_FONDUE);
        gm.OnClickDownButton();
        EngineHost.RunFrames(40);
        // The down button leads back to room 8 after 40 frames.
        Assert.Equal("Room8(Clone)", gm.room.transform.GetChild(0).name);
    }

    const string H11 = "Mouse Tape DeskSlide1 DeskSlide2 DoorOpen FukidashiBath Cat";

    [Fact]
    public void Room11_TapeLighterPotCloseUpsAndEpilogue()
    {
        Enter<Room11Controller>(6, 11, H11);
        Assert.True(On("Mouse") && On("Tape") && On("DeskQuest") && !On("DeskSlide1") && !On("Cat"));
        Tap("Mouse");
        Assert.True(On("FukidashiBath"));
        // The mouse's text id is OnClickMouseR11, and its bath bubble shows.
        Assert.Equal("OnClickMouseR11", Text);
        Tap("Tape");
        Assert.True(GameScene.InBag(21) && F(K.GetItemTape) && !On("Tape"));
        Tap("Picture");
        // The picture opens no close-up on stage 6.
        Assert.Equal(0, gm.detail.transform.childCount);
        Tap("DeskQuest");
        Assert.Equal("Detail_SlideQuest(Clone)", Detail);
        FlagModel.SetFlag(K.SlideQuestClear, true);
        gm.HideDetail();
        Room<Room11Controller>(H11);
        Assert.True(On("DeskSlide1") && !On("DeskQuest"));
        Tap("DeskSlide1");
        // The opened drawer gives item 22 (the lighter) and changes to DeskSlide2.
        Assert.True(GameScene.InBag(22) && F(K.GetItemLighter) && On("DeskSlide2") && !On("DeskSlide1"));

        UserData.nowStageNumber = 7;
        gm.ChangeRoom(11);
        Room<Room11Controller>(H11);
        // On stage 7 the drawer stays open and the cat is shown in place of the mouse.
        Assert.True(On("DeskSlide2") && On("Cat") && !On("DeskQuest") && !On("Mouse"));
        Tap("DoorClose");
        Assert.Equal("Detail_ShelfQuest(Clone)", Detail);
        FlagModel.SetFlag(K.ShelfQuestClear, true);
        gm.HideDetail();
        Room<Room11Controller>(H11);
        Assert.True(On("DoorOpen") && !On("DoorClose"));
        Tap("Cheese");
        Assert.True(GameScene.InBag(34) && F(K.GetItemPot) && !On("Cheese"));
        // With TransceiverQuestClear set, rebuilding the room starts the epilogue text.
        FlagModel.SetFlag(K.TransceiverQuestClear, true);
        gm.ChangeRoom(11);
        Room<Room11Controller>(H11);
        Assert.Equal("Epilogue", Text);
        for (int i = 0; i < 3; i++) gm.HideTapText();
        // After the epilogue's three texts and 1.5 seconds, GameClear is set and MangaScene
        // becomes the active scene.
        EngineHost.RunSeconds(1.5f);
        Assert.True(F(K.GameClear));
        Assert.Equal("MangaScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FullBag_LeavesTheRoomItemInPlace()
    {
        Enter<Room10Controller>(6, 10, H10);
        // Items 11 to 16 fill all six slots before the ax is tapped.
        for (int i = 11; i <= 16; i++) gm.GetItem(i, false);
        Tap("Ax");
        Assert.Equal("Popup_ItemMax(Clone)", gm.popup.transform.GetChild(0).name);
        // A refused pick-up leaves the ax showing and its flag unset.
        Assert.True(On("Ax") && !F(K.GetItemAx) && !GameScene.InBag(Const.ITEM_AX));
    }
}
