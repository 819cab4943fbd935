/*
 * Drives each close-up and puzzle the way a player would and checks the flags, saved answers, bag
 * contents and shown text it leaves behind. Open builds the game once per test, opens a close-up
 * through GameManager.ShowDetail and keeps its controller in d, which the later helpers act on. O,
 * On and Tap reach its children by name. Select puts an item in the bag and picks it, and Close or
 * Shows ends the close-up. Every step that drives the game runs inside NoExceptionIn, so a logged
 * exception fails the test even when the assertions would still pass.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using K = FlagModel.Key;

/// <summary>
/// Close-ups and puzzles (bath statue to raccoon dog): each opened from its room through GameManager.ShowDetail,
/// worked by taps on the objects the controller wires, and closed with its close button.
/// </summary>
public class DetailBathToRaccoonDogTests : GameTest
{
    /// <summary>
    /// Made on the first Open of a test and kept after that, so a close-up reopened later in the
    /// same test sees the flags and answers the earlier one saved.
    /// </summary>
    GameManager gm;
    /// <summary>
    /// The controller of the close-up opened most recently; each Open replaces it, so O and Tap act
    /// on that close-up only.
    /// </summary>
    Component d;

    /// <summary>Runs a; the game logs no exception meanwhile.</summary>
    static void NoExceptionIn(Action a) { Assert.DoesNotContain("Exception:", GameScene.Logged(a)); }

    /// <summary>
    /// Opens Detail_name from room as the room does; the prefab also holds the objects the
    /// controller looks up by built names (shown, plus those of hidden), then the blackout ends.
    /// </summary>
    void Open<T>(int stage, int room, string name, string[] shown, params string[] hidden) where T : Component
    {
        // The stage and room are set before ShowDetail, so the controller reads the room it was
        // opened from while it sets up.
        NoExceptionIn(() =>
        {
            if (gm == null) gm = GameScene.Game(stage);
            UserData.nowStageNumber = stage; UserData.nowRoomNumber = room;
            gm.ShowDetail(name);
            // Every hidden name is also passed in the full list, so the controller can find it
            // even though it starts inactive; a null shown list counts as empty.
            d = GameScene.Place<T>(gm.detail, hidden, (shown ?? new string[0]).Concat(hidden).ToArray());
        });
    }
    /// <summary>
    /// If no child has that name, Find returns null and reading gameObject from it throws.
    /// </summary>
    GameObject O(string n) => d.transform.Find(n).gameObject;
    bool On(string n) => O(n).activeSelf;
    void Tap(string n, int times = 1) { NoExceptionIn(() => { for (int i = 0; i < times; i++) GameScene.Tap(O(n), 2); }); }
    /// <summary>
    /// N("Panel", 4) gives Panel1, Panel2, Panel3 and Panel4.
    /// </summary>
    static string[] N(string name, int count) => Enumerable.Range(1, count).Select(i => name + i).ToArray();
    static bool F(K k) => FlagModel.GetFlag(k);
    /// <summary>
    /// Gives the id of the tap text while the text area is showing and null otherwise, so a test
    /// can tell "nothing said" apart from a wrong message.
    /// </summary>
    string Said => gm.GO["TextArea"].activeSelf ? gm.tapTextData.id : null;

    /// <summary>The item goes into the bag and is selected by a tap on its slot.</summary>
    void Select(int item)
    {
        NoExceptionIn(() =>
        {
            gm.GetItem(item, false);
            // Finds the first of the six bag slots that holds the item and taps its button; First
            // throws if GetItem did not put the item in any slot.
            GameScene.Tap(gm.itemButton[Enumerable.Range(1, 6).First(i => UserData.GetItemNumber(i) == item)].gameObject, 1);
        });
        Assert.Equal(item, UserData.selectedItem);
    }

    /// <summary>The close-up now shown is Detail_name.</summary>
    void Shows(string name)
    {
        // A move to another close-up takes frames, so the frames run before the newest child of
        // the detail parent, which is the last one, is checked.
        NoExceptionIn(() => EngineHost.RunFrames(40));
        Assert.Equal("Detail_" + name + "(Clone)", gm.detail.transform.GetChild(gm.detail.transform.childCount - 1).name);
    }

    /// <summary>button (the close button by default) returns to the room: close-up gone, room rebuilt.</summary>
    void Close(string button = "ButtonBatsu")
    {
        // The room child is taken before the tap so the test can check that this object is
        // destroyed, through Unity's null check, and that a new clone of the room now shown takes
        // its place.
        GameObject oldRoom = gm.room.transform.GetChild(0).gameObject;
        NoExceptionIn(() => GameScene.Tap(O(button), 60));
        Assert.Equal(0, gm.detail.transform.childCount);
        Assert.True(oldRoom == null);
        Assert.Equal("Room" + UserData.nowRoomNumber + "(Clone)", gm.room.transform.GetChild(0).name);
        Assert.False(UserData.isDetail);
    }

    [Fact]
    public void BathStatueQuest_PanelsSavedWrongResetsRightClears()
    {
        // Panel3 starts at 1 and two taps bring it to 3, so each tap raises the saved value by
        // one. A wrong OK sets it back to 1, and the next set of taps starts from that value.
        Open<DetailBathStatueQuestController>(6, 9, "BathStatueQuest", N("Panel", 4));
        Assert.Equal(1, UserData.GetBathStatueQuestAnswer(3));
        Tap("Panel3", 2);
        Assert.Equal(3, UserData.GetBathStatueQuestAnswer(3));
        Tap("ButtonOK");
        Assert.Equal("QuestFailure", Said);
        Assert.Equal(1, UserData.GetBathStatueQuestAnswer(3));
        Tap("Panel1"); Tap("Panel3", 5); Tap("Panel4", 3);
        Tap("ButtonOK");
        Assert.True(F(K.BathStatueQuestClear));
        Assert.Equal("QuestClear", Said);
        Close("ButtonOK");
    }

    [Fact]
    public void CenterDoorQuest_JewelThenSixPresses()
    {
        // The four buttons do nothing until the jewel is set. A tap on the hole with no item
        // selected sets no flag; with item 15 selected it uses up the item and shows the jewel in
        // place of the hole.
        Open<DetailCenterDoorQuestController>(4, 5, "CenterDoorQuest", N("Button", 4), "Jewel");
        Tap("Button4");
        Tap("JewelHole");
        Assert.False(F(K.UseItemJewel));
        Select(15);
        Tap("JewelHole");
        Assert.True(F(K.UseItemJewel) && !GameScene.InBag(15) && On("Jewel") && !On("JewelHole"));
        // The answer is judged after six presses: 4,1,3,1,3,3 fails and 4,1,3,1,3,2 clears, so
        // only the last press differs.
        foreach (int b in new[] { 4, 1, 3, 1, 3, 3 }) Tap("Button" + b);
        Assert.Equal("QuestFailure", Said);
        foreach (int b in new[] { 4, 1, 3, 1, 3, 2 }) Tap("Button" + b);
        Assert.True(F(K.CenterDoorQuestClear));
        Assert.Equal("CenterDoorQuestClear", Said);
        Close("Button1");
    }

    [Fact]
    public void DropObject_StockThenBagZippersGiveMatch()
    {
        // dropObjectName picks which dropped object the close-up shows. Stock is shown and Bag is
        // hidden, and each later zipper comes on as the one before it is tapped.
        string[] hidden = { "Boots", "Bucket", "Gloves", "Ski", "Stock", "Bag", "Zipper2", "Zipper3" };
        UserData.dropObjectName = "Stock";
        Open<DetailDropObjectController>(2, 2, "DropObject", null, hidden);
        Assert.True(On("Stock") && !On("Bag"));
        Tap("Stock");
        Assert.True(F(K.GetItemStock) && GameScene.InBag(2) && !On("Stock"));
        Close();
        UserData.dropObjectName = "Bag";
        Open<DetailDropObjectController>(2, 2, "DropObject", null, hidden);
        Tap("Zipper1");
        Assert.True(F(K.OpenBag) && On("Zipper2") && !On("Zipper1"));
        Tap("Zipper2");
        Assert.True(F(K.GetItemMatch) && GameScene.InBag(3) && On("Zipper3") && !On("Zipper2"));
        Assert.Equal("GetItemMatch", Said);
        Close();
    }

    [Fact]
    public void Kago_EggPlacedThenHotEggAfterShelf()
    {
        // Before the shelf is cleared, a tap on the placed egg only gives the EggCompleteBefore
        // text. Once ShelfQuestClear is set and the close-up is reopened, EggComplete is set on
        // open and the egg can be taken as item 29.
        Open<DetailKagoController>(6, 9, "Kago", null, "Egg");
        Tap("Base");
        Assert.False(F(K.UseItemEgg));
        Select(26);
        Tap("Base");
        Assert.True(F(K.UseItemEgg) && !GameScene.InBag(26) && On("Egg"));
        Tap("Egg");
        Assert.Equal("EggCompleteBefore", Said);
        FlagModel.SetFlag(K.ShelfQuestClear, true);
        Close();
        Open<DetailKagoController>(6, 9, "Kago", null, "Egg");
        Assert.True(F(K.EggComplete));
        Tap("Egg");
        Assert.True(F(K.GetItemHotEgg) && GameScene.InBag(29) && !On("Egg"));
        Close();
    }

    [Fact]
    public void Kago_EggPlacedAfterTheShelfIsTakenAtOnce()
    {
        // Here the shelf flag is set before the egg goes in, so the first tap on the egg takes the
        // hot egg at once.
        Open<DetailKagoController>(6, 9, "Kago", null, "Egg");
        FlagModel.SetFlag(K.ShelfQuestClear, true);
        Select(26);
        Tap("Base");
        Tap("Egg");
        Assert.True(F(K.GetItemHotEgg) && GameScene.InBag(29) && !On("Egg"));
    }

    [Fact]
    public void LakeHole_FishOnStage3MoldKeyOnStage4()
    {
        // UseItemScarf is set first; after three seconds the fish shadow shows. Item 9 on the
        // ripple only gives a text, item 11 starts the fishing animation, and after 1.5 seconds
        // the hit shows and isAnimation is clear again.
        string[] hidden = { "FishShadow", "Fishing", "Hit", "Key", "MoldKey1", "MoldKey2", "MoldKey3", "MoldKey4" };
        FlagModel.SetFlag(K.UseItemScarf, true);
        Open<DetailLakeHoleController>(3, 1, "LakeHole", null, hidden);
        EngineHost.RunSeconds(3);
        Assert.True(On("FishShadow"));
        Select(9);
        Tap("Ripple");
        Assert.Equal("UseItemFishingSetBefore", Said);
        Select(11);
        Tap("Ripple");
        Assert.True(F(K.UseItemFishingSet) && !GameScene.InBag(11) && On("Fishing") && UserData.isAnimation);
        EngineHost.RunSeconds(1.5f);
        Assert.True(On("Hit") && !On("FishingRod1") && !UserData.isAnimation);
        Tap("Fish");
        Assert.True(F(K.GetItemFish) && GameScene.InBag(12) && !On("Fish"));
        Close();
        // On stage 4 the same lake shows a key. Item 13 starts a 2.5-second sequence that ends on
        // MoldKey3, and taking it gives item 14.
        Open<DetailLakeHoleController>(4, 1, "LakeHole", null, hidden);
        Assert.True(On("Key") && !On("MoldKey3"));
        Select(13);
        Tap("Ripple");
        EngineHost.RunSeconds(2.5f);
        Assert.True(F(K.UseItemMoldKey) && On("MoldKey3") && !On("MoldKey2"));
        Tap("MoldKey3");
        Assert.True(F(K.GetItemKey) && GameScene.InBag(14) && On("MoldKey4") && !On("MoldKey3"));
        Close();
    }

    [Fact]
    public void MagnetQuest_SwapsSolveThenPanelOpensRefrigerator()
    {
        // The first tap enlarges a panel (scale 140) and a second tap on another panel sets it
        // back to 120. The pairs 1-4, 2-4 and 2-3 solve it, and after the clear, a tap on Panel1
        // moves on to the refrigerator close-up.
        Open<DetailMagnetQuestController>(6, 10, "MagnetQuest", N("Panel", 4));
        Tap("Panel1");
        Assert.Equal(140, O("Panel1").transform.localScale.x);
        Tap("Panel4");
        Assert.Equal(120, O("Panel1").transform.localScale.x);
        Tap("Panel2"); Tap("Panel4");
        Assert.False(F(K.MagnetQuestClear));
        Tap("Panel2"); Tap("Panel3");
        Assert.True(F(K.MagnetQuestClear));
        Assert.Equal("QuestClear", Said);
        Close();
        Open<DetailMagnetQuestController>(6, 10, "MagnetQuest", N("Panel", 4));
        Tap("Panel1");
        Shows("Refrigerator");
    }

    [Fact]
    public void Mural_CloseReturnsToRoom()
    {
        Open<DetailMuralController>(2, 4, "Mural", null);
        Assert.True(UserData.isDetail);
        Close();
    }

    [Fact]
    public void PadlockQuest_DigitsSavedWrongResetsRightClears()
    {
        // Eleven taps leave Panel2 at 1 and a wrong OK puts it back to 0, so each digit counts up
        // from 0 and wraps past its top. After the clear, a tap on Panel1 leaves its digit at 3.
        Open<DetailPadlockQuestController>(3, 6, "PadlockQuest", N("Panel", 4));
        Tap("Panel2", 11);
        Assert.Equal(1, UserData.GetPadlockQuestAnswer(2));
        Tap("ButtonOK");
        Assert.Equal("QuestFailure", Said);
        Assert.Equal(0, UserData.GetPadlockQuestAnswer(2));
        Tap("Panel1", 3); Tap("Panel2", 2); Tap("Panel3", 3); Tap("Panel4");
        Tap("ButtonOK");
        Assert.True(F(K.PadlockQuestClear));
        Tap("Panel1");
        Assert.Equal(3, UserData.GetPadlockQuestAnswer(1));
        Close("ButtonOK");
    }

    [Fact]
    public void Picture_SixCornersAfterFondue()
    {
        // Six corner taps are judged together. The right order does not clear the picture until
        // UseItemCheeseFondue is set, and a wrong order after that fails as well.
        Open<DetailPictureController>(7, 11, "Picture", N("Corner", 4));
        foreach (int c in new[] { 2, 3, 3, 1, 4, 1 }) Tap("Corner" + c);
        Assert.False(F(K.PictureQuestClear));
        FlagModel.SetFlag(K.UseItemCheeseFondue, true);
        foreach (int c in new[] { 2, 3, 3, 1, 4, 4 }) Tap("Corner" + c);
        Assert.False(F(K.PictureQuestClear));
        foreach (int c in new[] { 2, 3, 3, 1, 4, 1 }) Tap("Corner" + c);
        Assert.True(F(K.PictureQuestClear));
        Assert.Equal("QuestClear", Said);
        Close();
    }

    [Fact]
    public void PostQuest_DialCodeOpensPostThenKey()
    {
        // Five presses on the two buttons are judged. After the clear, the post stays closed until
        // about two seconds pass, and only then can the key be taken.
        Open<DetailPostQuestController>(5, 8, "PostQuest", N("Button", 2), "OpenObject");
        foreach (int b in new[] { 2, 1, 2, 1, 2 }) Tap("Button" + b);
        Assert.Equal("QuestFailure", Said);
        foreach (int b in new[] { 2, 1, 2, 1, 1 }) Tap("Button" + b);
        Assert.True(F(K.PostQuestClear));
        Assert.Equal("QuestClear", Said);
        EngineHost.RunSeconds(2.1f);
        Assert.True(On("OpenObject") && !On("CloseObject"));
        Tap("Key");
        Assert.True(F(K.GetItemKey2) && GameScene.InBag(20) && !On("Key"));
        Close();
    }

    [Fact]
    public void PowerPlant_ShovelWhenBagHasRoomThenQuestPage()
    {
        // Six item 2s fill all six slots, so the shovel stays and the item-max popup opens.
        // LostItem frees a slot, and the next tap takes the shovel as item 1.
        Open<DetailPowerPlantController>(5, 8, "PowerPlant", null, "DoorButton", "OpenObject");
        for (int i = 0; i < 6; i++) gm.GetItem(2, false);
        Tap("Shovel");
        Assert.False(F(K.GetItemShovel2) || GameScene.InBag(1));
        Assert.True(On("Shovel"));
        Assert.Equal("Popup_ItemMax(Clone)", gm.popup.transform.GetChild(0).name);
        gm.LostItem(2);
        Tap("Shovel");
        Assert.True(F(K.GetItemShovel2) && GameScene.InBag(1) && !On("Shovel"));
        Assert.Equal("GetItemShovel2", Said);
        FlagModel.SetFlag(K.PowerPlantQuestClear, true);
        Close();
        Open<DetailPowerPlantController>(5, 8, "PowerPlant", null, "DoorButton", "OpenObject");
        Assert.True(On("OpenObject") && !On("CloseObject") && !On("Shovel"));
        Tap("QuestCollider");
        Shows("PowerPlantQuest");
    }

    [Fact]
    public void PowerPlantQuest_ButtonItemThenGauges()
    {
        // Builds Gauge1_1 to Gauge4_3, four gauges of three steps each.
        string[] gauges = Enumerable.Range(1, 4).SelectMany(i => Enumerable.Range(1, 3).Select(j => "Gauge" + i + "_" + j)).ToArray();
        // The buttons do nothing until item 19 is used on Button3. Four taps on Button1 bring its
        // answer back to 0, so each button counts 0 to 3 and lights that many gauges.
        Open<DetailPowerPlantQuestController>(5, 8, "PowerPlantQuest", N("Button", 4), gauges);
        Tap("Button1");
        Tap("Button3");
        Assert.False(F(K.UseItemButton) || On("Gauge1_1"));
        Select(19);
        Tap("Button3");
        Assert.True(F(K.UseItemButton) && !GameScene.InBag(19));
        Tap("Button1", 4);
        Assert.True(UserData.GetPowerPlantQuestAnswer(1) == 0 && !On("Gauge1_1"));
        Tap("Button1", 3); Tap("Button2"); Tap("Button3", 2);
        Assert.False(F(K.PowerPlantQuestClear));
        Close();
        // Counts of 3, 1 and 2 survive the close, as the gauges show on reopen. One tap on Button4
        // then clears the quest, and Button2 leads back to the power plant.
        Open<DetailPowerPlantQuestController>(5, 8, "PowerPlantQuest", N("Button", 4), gauges);
        Assert.True(On("Gauge1_3") && On("Gauge3_2") && !On("Gauge3_3") && !On("Gauge4_1"));
        Tap("Button4");
        Assert.True(F(K.PowerPlantQuestClear));
        Tap("Button2");
        Shows("PowerPlant");
    }

    [Fact]
    public void RaccoonDog_KnitAndSlideOnEndStage()
    {
        // On stage 7 the knit can be taken. With RaccoonDogQuestClear set, the slide opens on
        // reopen; with it unset, a tap on the closed slide leads to the puzzle.
        Open<DetailRaccoonDogController>(7, 11, "RaccoonDog", null, "SlideOpen");
        Tap("Knit");
        Assert.True(F(K.GetItemKnit) && GameScene.InBag(Const.ITEM_KNIT) && !On("Knit"));
        FlagModel.SetFlag(K.RaccoonDogQuestClear, true);
        Close();
        Open<DetailRaccoonDogController>(7, 11, "RaccoonDog", null, "SlideOpen");
        Assert.True(On("SlideOpen") && !On("SlideClose") && !On("Knit"));
        FlagModel.SetFlag(K.RaccoonDogQuestClear, false);
        Close();
        Open<DetailRaccoonDogController>(7, 11, "RaccoonDog", null, "SlideOpen");
        Tap("SlideClose");
        Shows("RaccoonDogQuest");
    }

    [Fact]
    public void RaccoonDogQuest_ThreeDigitsThenBackToRaccoonDog()
    {
        // Panel1 counts from 0, since seven taps save 7. A wrong OK sets it back to 0, while a
        // full entry left unconfirmed is kept over the close and clears on the next OK.
        Open<DetailRaccoonDogQuestController>(7, 11, "RaccoonDogQuest", N("Panel", 3));
        Tap("Panel1", 7); Tap("Panel2", 4);
        Assert.Equal(7, UserData.GetRaccoonDogQuestAnswer(1));
        Tap("ButtonOK");
        Assert.Equal("QuestFailure", Said);
        Assert.Equal(0, UserData.GetRaccoonDogQuestAnswer(1));
        Tap("Panel1", 7); Tap("Panel2", 4); Tap("Panel3", 3);
        Close();
        Open<DetailRaccoonDogQuestController>(7, 11, "RaccoonDogQuest", N("Panel", 3));
        Tap("ButtonOK");
        Assert.True(F(K.RaccoonDogQuestClear));
        Assert.Equal("QuestClear", Said);
        Tap("ButtonOK");
        Shows("RaccoonDog");
    }
}
