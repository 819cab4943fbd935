/*
 * Opens each close-up on the stage and room that lead to it and checks what its taps change. Each
 * test makes a new game through Open. Put finds the controller, and Close checks that the game is
 * back in the room. For the number locks, Answer reads the controller's private correctAnswer
 * array by reflection. Enter taps each panel up to that answer, and Solve runs a wrong guess, the
 * right answer and the locked state after the clear, so these tests follow whatever answer the
 * controller holds.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Close-ups and puzzles (refrigerator to wood box), each opened from its room through
/// GameManager.ShowDetail on the stage and room that lead to it.
/// </summary>
public class DetailRefrigeratorToWoodBoxTests : GameTest
{
    /// <summary>
    /// Replaced by every Open; Put and Close use whichever game was opened last.
    /// </summary>
    GameManager gm;

    // The game on stage, in room, then the close-up as the room opens it; extra are the children
    // its code names by number ("Panel" + i), which GameScene cannot read from the source.
    T Open<T>(int stage, int room, string detail, string extra = "", string hidden = "") where T : Component
    {
        gm = GameScene.Game(stage);
        UserData.nowRoomNumber = room;
        gm.ShowDetail(detail);
        return Put<T>(extra, hidden);
    }

    T Put<T>(string extra = "", string hidden = "") where T : Component
    {
        // Both lists are space-separated names; hidden ones start inactive, and extra ones are
        // found by name even though the controller builds their names by number.
        T d = GameScene.Place<T>(gm.detail, hidden.Split(' ', StringSplitOptions.RemoveEmptyEntries),
            extra.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        Assert.True(UserData.isDetail);
        return d;
    }

    static GameObject Obj(Component d, string n) => d.transform.Find(n).gameObject;

    static void Tap(Component d, string n, int times = 1)
    {
        for (int i = 0; i < times; i++) GameScene.Tap(Obj(d, n), 2);
    }

    /// <summary>
    /// Gives the text shown in the text area, or null when it is hidden; T gives the text the
    /// settings hold for an id, so the two can be compared.
    /// </summary>
    string Text() => gm.GO["TextArea"].activeSelf ? gm.GO["NText"].GetComponent<TextMeshProUGUI>().text : null;

    string T(string id) => gm.tapTextSetting.GetTapTextData(id).text;

    // The close button (or a solved puzzle's button): close-up gone, room rebuilt, back in the room.
    void Close(Component d, string button = "ButtonBatsu")
    {
        // The room child is taken before the tap so its destruction and the new room clone can
        // both be checked.
        GameObject room = gm.room.transform.GetChild(0).gameObject;
        GameScene.Tap(Obj(d, button));
        Assert.Equal(0, gm.detail.transform.childCount);
        Assert.True(room == null);
        Assert.Equal("Room" + UserData.nowRoomNumber + "(Clone)", gm.room.transform.GetChild(0).name);
        Assert.False(UserData.isDetail);
    }

    /// <summary>
    /// The array is read from the controller itself; the loops start at index 1, so index 0 is
    /// never used.
    /// </summary>
    static int[] Answer(Component d) =>
        (int[])d.GetType().GetField("correctAnswer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);

    // Taps panels from..to up to the code's answer (panels start at lo), each saved at once.
    static void Enter(Component d, int lo, Func<int, int> saved, int from = 1, int to = 99)
    {
        int[] ans = Answer(d);
        // Panels from..to, cut at the last index of the answer; each panel starts at lo, so
        // tapping ans[i] - lo times reaches the answer, as with lo 1 and an answer of 4, which
        // takes three taps.
        for (int i = from; i <= Math.Min(to, ans.Length - 1); i++)
        {
            Tap(d, "Panel" + i, ans[i] - lo);
            Assert.Equal(ans[i], saved(i));
        }
    }

    // A lock with an OK button: a wrong answer is refused and the panels go back to lo; the
    // code's answer clears it; then panels are locked and OK closes the close-up.
    void Solve(Component d, int lo, Func<int, int> saved, FlagModel.Key key)
    {
        // One tap raises Panel1 from lo to lo + 1; the wrong OK that follows puts it back to lo
        // and leaves the flag unset.
        Tap(d, "Panel1");
        Assert.Equal(lo + 1, saved(1));
        Tap(d, "ButtonOK");
        Assert.Equal(T("QuestFailure"), Text());
        Assert.Equal(lo, saved(1));
        Assert.False(FlagModel.GetFlag(key));
        Enter(d, lo, saved);
        Tap(d, "ButtonOK");
        Assert.True(FlagModel.GetFlag(key));
        Assert.Equal(T("QuestClear"), Text());
        // After the clear, the panels are locked: a tap leaves Panel1 at its answer, and OK closes
        // the close-up.
        Tap(d, "Panel1");
        Assert.Equal(Answer(d)[1], saved(1));
        Close(d, "ButtonOK");
    }

    const string Panels4 = "Panel1 Panel2 Panel3 Panel4";

    [Fact]
    public void RefrigeratorGivesMeatWhenBagHasRoomAndOpensDoor()
    {
        // MagnetQuestClear is set beforehand so Magnet1 is hidden. A full bag of six item 1s
        // refuses the meat with the item-max popup, and after LostItem the meat is in slot 1.
        FlagModel.SetFlag(FlagModel.Key.MagnetQuestClear, true);
        var d = Open<DetailRefrigeratorController>(6, 10, "Refrigerator", "", "OpenObject Magnet2");
        Assert.False(Obj(d, "Magnet1").activeSelf);
        for (int i = 0; i < 6; i++) gm.GetItem(1, false);
        Tap(d, "Meat");
        Assert.False(FlagModel.GetFlag(FlagModel.Key.GetItemMeat));
        Assert.Equal("Popup_ItemMax(Clone)", gm.popup.transform.GetChild(0).name);
        gm.LostItem(1);
        Tap(d, "Meat");
        Assert.Equal(Const.ITEM_MEAT, UserData.GetItemNumber(1));
        Assert.True(FlagModel.GetFlag(FlagModel.Key.GetItemMeat));
        Assert.False(Obj(d, "Meat").activeSelf);
        Assert.Equal(T("GetItemMeat"), Text());
        // On stage 6 the egg cannot be taken, and a tap on the picture leaves this same close-up
        // open.
        Tap(d, "Egg");
        Assert.False(FlagModel.GetFlag(FlagModel.Key.GetItemEgg));
        Tap(d, "Magnet2");
        Assert.True(Obj(d, "OpenObject").activeSelf);
        Assert.False(Obj(d, "CloseObject").activeSelf);
        GameScene.Tap(Obj(d, "Picture"));
        Assert.Same(d.gameObject, gm.detail.transform.GetChild(0).gameObject);
        Close(d);
    }

    [Fact]
    public void RefrigeratorSideOpensFromPictureOnEndStage()
    {
        // On stage 7 the meat is gone and Magnet2 shows. The egg goes in as item 26, and the
        // picture now replaces this close-up with the refrigerator side, so the detail parent
        // still holds one child.
        var r = Open<DetailRefrigeratorController>(7, 10, "Refrigerator", "", "OpenObject Magnet2");
        Assert.False(Obj(r, "Meat").activeSelf);
        Assert.True(Obj(r, "Magnet2").activeSelf);
        Tap(r, "Egg");
        Assert.Equal(26, UserData.GetItemNumber(1));
        Assert.True(FlagModel.GetFlag(FlagModel.Key.GetItemEgg));
        Assert.False(Obj(r, "Egg").activeSelf);
        GameScene.Tap(Obj(r, "Picture"));
        var d = Put<DetailRefrigeratorSideController>();
        Assert.Equal("Detail_RefrigeratorSide(Clone)", d.name);
        Assert.Equal(1, gm.detail.transform.childCount);
        Tap(d, "Picture");
        Assert.Equal(T("OnClickPicture"), Text());
        Close(d);
    }

    [Fact]
    public void RibbonShowsOnlyTheDownArrowAndCloses()
    {
        // Only the down arrow is shown while this close-up is open.
        var d = Open<DetailRibbonController>(5, 7, "Ribbon");
        Assert.True(gm.GO["DownButton"].activeSelf);
        Assert.False(gm.GO["LeftButton"].activeSelf || gm.GO["RightButton"].activeSelf);
        Close(d);
    }

    [Fact]
    public void SnowmanCloses() => Close(Open<DetailSnowmanController>(2, 1, "Snowman"));

    [Fact]
    public void ShelfQuestTakesPanelsAndClears() =>
        Solve(Open<DetailShelfQuestController>(7, 11, "ShelfQuest", Panels4 + " Panel5"), 1,
            UserData.GetShelfQuestAnswer, FlagModel.Key.ShelfQuestClear);

    [Fact]
    public void SlideQuestClearsAndUsesUpTheMemo()
    {
        // The removal item goes into slot 1 before solving; after the clear, slot 1 reads 0, so
        // the clear uses the item up.
        var d = Open<DetailSlideQuestController>(6, 11, "SlideQuest", Panels4);
        gm.GetItem(Const.ITEM_REMOVAL, false);
        Solve(d, 0, UserData.GetSlideQuestAnswer, FlagModel.Key.SlideQuestClear);
        Assert.Equal(0, UserData.GetItemNumber(1));
    }

    [Fact]
    public void SnowmanQuestTakesPanelsAndClears() =>
        Solve(Open<DetailSnowmanQuestController>(1, 3, "SnowmanQuest", "Panel1 Panel2 Panel3"), 1,
            UserData.GetSnowmanQuestAnswer, FlagModel.Key.SnowmanQuestClear);

    [Fact]
    public void TransceiverQuestTakesPanelsAndClears() =>
        Solve(Open<DetailTransceiverQuestController>(7, 11, "TransceiverQuest", Panels4), 0,
            UserData.GetTransceiverQuestAnswer, FlagModel.Key.TransceiverQuestClear);

    [Fact]
    public void StatueQuestClearsOnTheRightPanelsOnly()
    {
        var d = Open<DetailStatueQuestController>(4, 4, "StatueQuest",
            string.Join(" ", Enumerable.Range(1, 12).Select(i => "Panel" + i)));
        // A true entry marks a panel that must be on. The first false entry from 1 is the panel
        // that must stay off.
        var ans = (bool[])typeof(DetailStatueQuestController).GetField("correctAnswer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
        int[] on = Enumerable.Range(1, 12).Where(i => ans[i]).ToArray();
        int off = Array.IndexOf(ans, false, 1);
        // Panels toggle: with the off panel on, turning on all the right ones does not clear.
        // Turning the off panel back off clears the quest, and after the clear that same panel
        // closes the close-up.
        Tap(d, "Panel" + off);
        foreach (int i in on) Tap(d, "Panel" + i);
        Assert.True(UserData.GetStatueQuestAnswer(off));
        Assert.False(FlagModel.GetFlag(FlagModel.Key.StatueQuestClear));
        Tap(d, "Panel" + off);
        Assert.True(FlagModel.GetFlag(FlagModel.Key.StatueQuestClear));
        Assert.Equal(T("QuestClear"), Text());
        Assert.All(on, i => Assert.True(UserData.GetStatueQuestAnswer(i)));
        Close(d, "Panel" + off);
    }

    [Fact]
    public void WoodBoxQuestClearsOnTheLastRightPanel()
    {
        // No OK button: the quest stays unset after three right panels and clears as soon as
        // Panel4 reaches its answer.
        var d = Open<DetailWoodBoxQuestController>(2, 4, "WoodBoxQuest", Panels4);
        Enter(d, 1, UserData.GetWoodBoxQuestAnswer, 1, 3);
        Assert.False(FlagModel.GetFlag(FlagModel.Key.WoodBoxQuestClear));
        Enter(d, 1, UserData.GetWoodBoxQuestAnswer, 4);
        Assert.True(FlagModel.GetFlag(FlagModel.Key.WoodBoxQuestClear));
        Assert.Equal(T("QuestClear"), Text());
        Tap(d, "Panel1");
        Assert.Equal(Answer(d)[1], UserData.GetWoodBoxQuestAnswer(1));
        Close(d);
    }

    [Fact]
    public void StumpShovelsSnowUpToFourAndKeepsIt()
    {
        const string snow = "Snow0 Snow1 Snow2 Snow3 Snow4";
        // Each tap on the shown snow piece hides it and shows the next one. The count of 4 is
        // kept, so reopening in the same game shows Snow4 again.
        var d = Open<DetailStumpController>(2, 1, "Stump", snow, snow);
        for (int n = 1; n <= 4; n++)
        {
            Assert.True(Obj(d, "Snow" + n).activeSelf);
            Assert.False(Obj(d, "Snow" + (n - 1)).activeSelf);
            Tap(d, "Snow" + n);
        }
        Assert.Equal(4, UserData.snowShovelingCount);
        Close(d);
        gm.ShowDetail("Stump");
        Assert.True(Obj(Put<DetailStumpController>(snow, snow), "Snow4").activeSelf);
    }

    [Fact]
    public void TreeShowsTheDirtOfTheTappedTree()
    {
        // With treeNumber 5, only Dirt2 is shown.
        UserData.treeNumber = 5;
        var d = Open<DetailTreeController>(1, 2, "Tree", "", "Dirt1 Dirt2 Dirt3 Dirt4");
        Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(1, 4).Select(i => Obj(d, "Dirt" + i).activeSelf));
        Close(d);
    }

    [Fact]
    public void WindowShowsTheIciclesOfTheTappedWindow()
    {
        // With windowNumber 2, Icicles2 is shown and Icicles1 is hidden.
        UserData.windowNumber = 2;
        var d = Open<DetailWindowController>(5, 8, "Window", "Icicles1 Icicles2", "Icicles1 Icicles2");
        Assert.True(Obj(d, "Icicles2").activeSelf);
        Assert.False(Obj(d, "Icicles1").activeSelf);
        Close(d);
    }
}
