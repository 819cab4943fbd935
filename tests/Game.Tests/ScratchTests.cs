using UnityEngine;
using Xunit;
public class ScratchTests : GameTest
{
    [Fact]
    public void GameSceneWorks()
    {
        var gm = GameScene.Game(1);
        Assert.Equal(2, UserData.nowRoomNumber);
        var room = GameScene.Place<Room2Controller>(gm.room);
        System.Console.WriteLine("children " + gm.room.transform.childCount + " " + room.name);
        gm.GetItem(3, false);
        Assert.Equal(3, UserData.GetItemNumber(1));
        gm.OnClickLeftButton();
        var r1 = GameScene.Place<Room1Controller>(gm.room);
        Assert.Equal(1, UserData.nowRoomNumber);
    }
}
