/*
 * Drives rooms 1 to 5 through whole play steps. Each test sets flags and a room number, starts the
 * game on a stage and places the room prefab with its stage-dependent objects hidden. It then taps
 * objects, sometimes while holding an item, runs engine time and checks which objects show, which
 * flags are set, what is in the bag and which close-up opened. The fields gm and room are shared
 * by every helper, so after any step that rebuilds the room (closing a close-up, a door move) room
 * must be found again before O can be used. EngineHost.Reset splits one test into phases that each
 * start a new game.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Rooms 1 to 5 (stages 1 to 4), each put in place as its prefab would be.</summary>
public class Room1To5Tests : GameTest
{
    /// <summary>
    /// The game built by Enter; every tap, close-up and popup check goes through it.
    /// </summary>
    GameManager gm;
    /// <summary>
    /// The placed room's controller, whose transform O searches; it goes stale whenever the game
    /// rebuilds the room.
    /// </summary>
    Component room;

    // The objects each prefab holds hidden (the ones the stage and flags show).
    internal static readonly string[] Hidden1 = { "Boss2", "Boss3", "DeadTree1", "DeadTree2", "LakeHole1", "LakeHole2",
        "Snowman2", "Snowman3", "Snowman4", "Stump1", "Stump2" };
    /// <summary>
    /// Each HiddenN array lists objects in room N's prefab, passed to GameScene.Place so they start
    /// hidden as in the prefab.
    /// </summary>
    internal static readonly string[] Hidden2 = { "Bag1", "Bag2", "Boss2", "Boss3", "Cat", "Dirt", "Shovel", "SnowDrop",
        "SnowMt1", "SnowMt2", "Stock" };
    internal static readonly string[] Hidden3 = { "Boss", "BossCatFukidashi", "Quest1", "Quest2", "Scarf", "Shovel1",
        "Shovel2", "ShovelHole", "SnowDrop" };
    internal static readonly string[] Hidden4 = { "BonfireAfter", "Boss1", "Boss2", "Cat1", "Cat2", "Cat2Face1", "Cat2Face2",
        "Face1", "Face2", "Fire", "Fish1", "Fish2", "HoleShine", "StatueQuest1", "StatueQuest2", "Wood",
        "WoodBoxQuest1", "WoodBoxQuest2", "WoodBoxQuest3" };
    internal static readonly string[] Hidden5 = { "Cat", "DoorJewel" };

    /// <summary>The game on stage, in roomNumber (kept as on a return from the hint screen).</summary>
    void Enter<T>(int stage, int roomNumber, string[] hidden, params FlagModel.Key[] flags) where T : Component
    {
        // Flags are set before GameScene.Game so the room reads them when it is first built.
        foreach (FlagModel.Key f in flags) FlagModel.SetFlag(f, true);
        // Together with IsHint this makes the game open in roomNumber rather than in the stage's
        // first room.
        UserData.nowRoomNumber = roomNumber;
        UserData.SetFlag("IsHint");
        gm = GameScene.Game(stage);
        // Re-places the room prefab under gm.room with the listed objects hidden and keeps its
        // controller for the lookups below.
        room = GameScene.Place<T>(gm.room, hidden);
    }

    /// <summary>
    /// Transform.Find returns null for an unknown name, so a misspelt object name fails here with a
    /// NullReferenceException.
    /// </summary>
    GameObject O(string name) { return room.transform.Find(name).gameObject; }
    /// <summary>
    /// Enumerable.All is true for an empty list, so Shown() with no names passes.
    /// </summary>
    bool Shown(params string[] names) { return names.All(n => O(n).activeSelf); }
    bool Flag(FlagModel.Key key) { return FlagModel.GetFlag(key); }

    void Tap(string name, int item = 0, int frames = 40)
    {
        // Item 0 means an empty hand; any other number is first added to the bag and then
        // selected, so the tap counts as using it.
        if (item != 0) { gm.GetItem(item, false); UserData.selectedItem = item; }
        // Frames defaults to 40 so short reactions finish before the next check; a caller passes 1
        // to check the state right after the tap.
        GameScene.Tap(O(name), frames);
    }

    /// <summary>The close-up closed: the room built again.</summary>
    void Close<T>(string[] hidden) where T : Component
    {
        gm.HideDetail();
        room = GameScene.Place<T>(gm.room, hidden);
    }

    /// <summary>
    /// Close-ups are instantiated under gm.detail, and Unity adds "(Clone)" to the name, so "Stump"
    /// is looked up as "Detail_Stump(Clone)".
    /// </summary>
    bool Detail(string name) { return gm.detail.transform.Find("Detail_" + name + "(Clone)") != null; }
    /// <summary>
    /// Reads whether the tap text is showing and then hides it, so the next tap starts with no
    /// text; the read has to come before the hide.
    /// </summary>
    bool Text() { bool t = gm.GO["TextArea"].activeSelf; gm.HideTapText(); return t; }

    [Fact]
    public void Room1AxOnTheDeadTreeGivesFirewood()
    {
        Enter<Room1Controller>(2, 1, Hidden1);
        Assert.True(Shown("Snowman2", "DeadTree1", "Stump1"));
        // On stage 2 the lake hole and the cut tree are still hidden.
        Assert.False(O("LakeHole1").activeSelf || O("DeadTree2").activeSelf);
        Tap("DeadTree1");
        Assert.True(Text());
        // Holding item 4 on the tree uses it up: the tree changes at once, but item 5 arrives only
        // after half a second.
        Tap("DeadTree1", 4);
        Assert.True(Flag(FlagModel.Key.UseItemAx1));
        Assert.True(Shown("DeadTree2"));
        Assert.False(GameScene.InBag(4));
        EngineHost.RunSeconds(0.5f);
        Assert.True(GameScene.InBag(5) && Flag(FlagModel.Key.GetItemFireWood1));
        // The ax animation has to be over before the stump tap counts.
        Assert.False(UserData.isAnimation);
        Tap("StumpCollider");
        Assert.True(Detail("Stump"));
        Close<Room1Controller>(Hidden1);   // the room is built again from its saved flags
        Assert.True(Shown("DeadTree2"));
        Assert.False(O("DeadTree1").activeSelf);
    }

    [Fact]
    public void Room1ScarfOnTheLakeSendsTheBossAway()
    {
        Enter<Room1Controller>(3, 1, Hidden1);
        Assert.True(Shown("LakeHole1", "Snowman3", "DeadTree2", "Stump2"));
        Tap("StumpCollider");   // the stump opens on stage 2 only
        Assert.False(Detail("Stump"));
        Tap("LakeHole1", 6);
        Assert.True(Flag(FlagModel.Key.UseItemScarf));
        Assert.False(GameScene.InBag(6));
        // The scarf starts an animation that blocks input until it ends, so the test runs nine
        // seconds before it checks again.
        Assert.True(UserData.isAnimation);
        EngineHost.RunSeconds(9);
        Assert.False(UserData.isAnimation);
        Assert.False(O("LakeHole1").activeSelf);
        // The boss ends its walk at local x 450.
        Assert.Equal(450, O("Boss2").transform.localPosition.x);
        Tap("LakeHole2");
        Assert.True(Detail("LakeHole"));
    }

    [Fact]
    public void Room2ShovelDigsTheSnowAndStockOpensTheBag()
    {
        // On stage 1 the snow pile and the stock show but the stock gives no close-up.
        Enter<Room2Controller>(1, 2, Hidden2);
        Assert.True(Shown("SnowDrop", "Bag1", "Stock", "SnowMt1", "Cat"));
        Tap("Stock");   // only on stage 2
        Assert.False(Detail("DropObject"));
        Tap("SnowMt1");
        Assert.True(Text());
        Tap("SnowMt1", 1);
        Assert.True(Flag(FlagModel.Key.UseItemShovel1));
        Assert.False(GameScene.InBag(1));
        EngineHost.RunSeconds(6);
        Assert.True(Shown("SnowMt2", "Shovel"));
        Assert.False(O("SnowMt1").activeSelf || UserData.isAnimation);
        // Takes a snapshot of alpha and position for Boss1 and Boss3 as one string, so the rebuilt
        // room can be compared with the state the animation left.
        Func<string> bosses = () => string.Join(" ", new[] { "Boss1", "Boss3" }.Select(n => O(n).GetComponent<SpriteRenderer>().color.a + "@" + O(n).transform.localPosition));
        string end = bosses();
        Tap("TreeDirt5");
        Assert.True(Detail("Tree"));
        // Tapping TreeDirt5 stores 5 as the tree number for the close-up to read.
        Assert.Equal(5, UserData.treeNumber);
        Close<Room2Controller>(Hidden2);   // built again as the animation left it
        Assert.Equal(end, bosses());

        EngineHost.Reset();
        // Second phase: a new game on stage 2 with the stock already taken, so the Stock object
        // starts hidden.
        Enter<Room2Controller>(2, 2, Hidden2, FlagModel.Key.GetItemStock);
        Assert.True(Shown("Bag1", "SnowMt2"));
        Assert.False(O("Stock").activeSelf);
        // Holding item 2 on the bag sets UseItemStock and swaps Bag1 for Bag2.
        Tap("Bag1", 2);
        Assert.True(Flag(FlagModel.Key.UseItemStock));
        Assert.True(Shown("Bag2"));
        Assert.False(O("Bag1").activeSelf || GameScene.InBag(2));
        Tap("Bag2");
        Assert.True(Detail("DropObject"));
        // The drop close-up reads which object it shows from dropObjectName.
        Assert.Equal("Bag", UserData.dropObjectName);
    }

    [Fact]
    public void Room3ShovelBossWalkAndHoleClearStage1()
    {
        Enter<Room3Controller>(1, 3, Hidden3);
        // Stage 1 starts with the snowman quest sign and the first shovel showing.
        Assert.True(Shown("SnowDrop", "Quest1", "Shovel1"));
        Tap("Quest1");
        Assert.True(Detail("SnowmanQuest"));
        FlagModel.SetFlag(FlagModel.Key.SnowmanQuestClear, true);   // as the solved close-up does
        Close<Room3Controller>(Hidden3);
        // With the quest solved the rebuilt room shows the second shovel, the second sign and the
        // hole.
        Assert.True(Shown("Shovel2", "Quest2", "ShovelHole"));
        Assert.False(O("Quest1").activeSelf);
        Tap("Shovel2");
        Assert.True(GameScene.InBag(1) && Flag(FlagModel.Key.GetItemShovel1));
        Assert.False(O("Shovel2").activeSelf);
        // OpenStage is set to a known value so an unchanged 1 proves the hole tap did nothing.
        UserData.SetInt("OpenStage", 1);
        Tap("SnowMountainHole");   // not before the boss has moved
        Assert.Equal(1, UserData.GetInt("OpenStage"));

        EngineHost.Reset();
        // Entering with UseItemShovel1 already set starts the boss move animation as soon as the
        // room is built.
        Enter<Room3Controller>(1, 3, Hidden3, FlagModel.Key.UseItemShovel1);
        Assert.True(UserData.isAnimation);
        EngineHost.RunSeconds(6);
        Assert.True(Flag(FlagModel.Key.BossMoveAnimation));
        Assert.True(Shown("Boss", "BossCatFukidashi"));
        Tap("SnowMountainHole");
        // The hole now clears stage 1: OpenStage goes from 1 to 2 and the Clear popup opens.
        Assert.Equal(2, UserData.GetInt("OpenStage"));
        Assert.NotNull(gm.popup.transform.Find("Clear(Clone)"));
    }

    [Fact]
    public void Room3ScarfOnStage3AndHoleToRoom4()
    {
        Enter<Room3Controller>(3, 3, Hidden3);
        Assert.True(Shown("Scarf", "Quest2", "ShovelHole"));
        // Items 1 to 6 fill the bag, so the scarf tap that follows cannot add another.
        for (int i = 1; i <= 6; i++) gm.GetItem(i, false);
        Tap("Scarf");   // a full bag takes nothing
        Assert.NotNull(gm.popup.transform.Find("Popup_ItemMax(Clone)"));
        Assert.True(Shown("Scarf"));
        // Freeing one slot and closing the ItemMax popup lets the next tap take the scarf.
        gm.LostItem(6);
        gm.HidePopup();
        Tap("Scarf");
        Assert.True(GameScene.InBag(6) && Flag(FlagModel.Key.GetItemScarf));
        Assert.False(O("Scarf").activeSelf);
        Tap("SnowMountainHole");
        // The hole on stage 3 moves to room 4 and instantiates its prefab under gm.room.
        Assert.Equal(4, UserData.nowRoomNumber);
        Assert.NotNull(gm.room.transform.Find("Room4(Clone)"));
    }

    [Fact]
    public void Room4Stage2AxFirewoodAndMatchClearTheStage()
    {
        // WoodBoxQuestClear makes the box show its open state, WoodBoxQuest2, from which the ax is
        // taken.
        Enter<Room4Controller>(2, 4, Hidden4, FlagModel.Key.WoodBoxQuestClear);
        Assert.True(Shown("WoodBoxQuest2", "StatueQuest1", "BonfireAfter", "Cat1", "Face1"));
        Tap("StatueQuest1");   // the statue opens on stage 4 only
        Assert.False(Detail("StatueQuest"));
        Tap("WoodBoxQuest2");
        // The open box gives item 4 and sets GetItemAx1, then switches to its empty state.
        Assert.True(GameScene.InBag(4) && Flag(FlagModel.Key.GetItemAx1));
        Assert.True(Shown("WoodBoxQuest3"));
        // Clears the text from taking the ax, so Text() below reports only the match tap.
        gm.HideTapText();
        Tap("BonfireAfter", 3);   // the match before the wood: a hint only
        Assert.True(Text());
        Assert.False(Flag(FlagModel.Key.UseItemFireWood1));
        // Item 5 on the bonfire lays the wood and leaves the bag.
        Tap("BonfireAfter", 5);
        Assert.True(Shown("Wood"));
        Assert.False(GameScene.InBag(5));
        // OpenStage is set to 2 so the clear can be seen to raise it to 3.
        UserData.SetInt("OpenStage", 2);
        // Only one frame is run, so the fire and face are checked at once and the clear comes
        // after another 1.7 seconds.
        Tap("Wood", 3, 1);
        Assert.True(Flag(FlagModel.Key.UseItemMatch));
        Assert.True(Shown("Fire", "Face2"));
        EngineHost.RunSeconds(1.7f);
        Assert.Equal(3, UserData.GetInt("OpenStage"));
        Assert.NotNull(gm.popup.transform.Find("Clear(Clone)"));
    }

    [Fact]
    public void Room4Stage3TorchBlanketBaitAndFish()
    {
        // UseItemScarf stands for what stage 3 has done by the time the room is entered.
        Enter<Room4Controller>(3, 4, Hidden4, FlagModel.Key.UseItemScarf);
        Assert.True(Shown("WoodBoxQuest3", "Wood", "Fire", "Cat2", "Boss1"));
        Tap("Fire");
        // Tapping the fire gives item 7 (the torch); its text is hidden before the next tap.
        Assert.True(GameScene.InBag(7) && Flag(FlagModel.Key.GetItemTorch));
        gm.HideTapText();
        Tap("Hole", 7);
        Assert.True(Flag(FlagModel.Key.UseItemTorch));
        Assert.True(Shown("HoleShine"));
        // Item 8 on Boss1 brings up Boss2 and the cat's second face.
        Tap("Boss1", 8);
        Assert.True(Shown("Boss2", "Cat2Face2"));
        gm.HideTapText();
        Tap("Boss2");
        // Boss2 talks through three tap texts; the bait is checked only after all of them are
        // closed.
        for (int i = 0; i < 3; i++) gm.HideTapText();
        Assert.True(GameScene.InBag(10) && Flag(FlagModel.Key.GetItemBait));
        UserData.SetInt("OpenStage", 3);
        // Item 12 on the fire cooks the fish; OpenStage goes from 3 to 4 after 0.6 seconds.
        Tap("Fire", 12);
        Assert.True(Flag(FlagModel.Key.UseItemFish));
        Assert.True(Shown("Fish1", "Fish2"));
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(4, UserData.GetInt("OpenStage"));
        // Once shining, the hole leads to room 5.
        Tap("HoleShine");
        Assert.NotNull(gm.room.transform.Find("Room5(Clone)"));
    }

    [Fact]
    public void Room4Stage4StatueGivesTheMoldKey()
    {
        Enter<Room4Controller>(4, 4, Hidden4);
        Assert.True(Shown("StatueQuest1", "HoleShine"));
        // On stage 4 only the shining hole shows, not the plain one.
        Assert.False(O("Hole").activeSelf);
        Tap("StatueQuest1");
        Assert.True(Detail("StatueQuest"));

        EngineHost.Reset();
        // Second phase with the statue quest solved: StatueQuest2 gives item 13.
        Enter<Room4Controller>(4, 4, Hidden4, FlagModel.Key.StatueQuestClear);
        Tap("StatueQuest2");
        Assert.True(GameScene.InBag(13) && Flag(FlagModel.Key.GetItemMoldKey));
        Assert.False(O("StatueQuest2").activeSelf);
    }

    /// <summary>
    /// Taps each door in turn; a door that keeps the player in room 5 rebuilds it, so room is
    /// placed again, while a move to another room leaves room as it was.
    /// </summary>
    void Doors(params string[] doors)
    {
        foreach (string door in doors)
        {
            Tap(door);
            if (UserData.nowRoomNumber == 5) room = GameScene.Place<Room5Controller>(gm.room, Hidden5);
        }
    }

    [Fact]
    public void Room5DoorsInOrderLeadToRoom6()
    {
        Enter<Room5Controller>(3, 5, Hidden5);
        // The fourth door is wrong, so text shows and the cave counter goes back to 0.
        Doors("Right", "Left", "Left", "Left");
        Assert.True(Text());   // a wrong way: back at the start
        Assert.Equal(0, UserData.caveNumber);
        Assert.False(Flag(FlagModel.Key.CaveQuestClear));
        // Right, Left, Left, Right solves the cave: CaveQuestClear is set and the player moves to
        // room 6.
        Doors("Right", "Left", "Left", "Right");
        Assert.True(Flag(FlagModel.Key.CaveQuestClear));
        Assert.Equal(6, UserData.nowRoomNumber);
        // Only one child remains under gm.room, so room 5 was removed when room 6 was built.
        Assert.Equal(1, gm.room.transform.childCount);
        Assert.NotNull(gm.room.transform.Find("Room6(Clone)"));
    }

    [Fact]
    public void Room5CenterDoorOnStage4()
    {
        // With UseItemJewel set, the jewel sits in the door on stage 4.
        Enter<Room5Controller>(4, 5, Hidden5, FlagModel.Key.UseItemJewel);
        Assert.True(Shown("Cat", "Center", "DoorJewel"));
        UserData.SetInt("OpenStage", 4);
        Tap("Center");   // not before the door's quest
        Assert.Equal(4, UserData.GetInt("OpenStage"));
        Tap("DoorClose");
        Assert.True(Detail("CenterDoorQuest"));

        EngineHost.Reset();
        // With CenterDoorQuestClear the closed door is hidden and the centre door raises OpenStage
        // to 5.
        Enter<Room5Controller>(4, 5, Hidden5, FlagModel.Key.CenterDoorQuestClear);
        Assert.False(O("DoorClose").activeSelf);
        Tap("Center");
        Assert.Equal(5, UserData.GetInt("OpenStage"));
    }
}
