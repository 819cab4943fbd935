/*
 * Controls the refrigerator detail view. The first magnet opens the magnet quest, and the second
 * opens the door by swapping the closed and open objects. The picture leads to the refrigerator
 * side view, but only in the end stage, and the meat and egg can be taken into the bag.
 * ChangeImagesByFlag decides from flags and the stage which magnet and items are visible, and each
 * pickup calls it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DetailRefrigeratorController : LayoutController
{
    private GameManager gameManager;
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        gameManager.SetArrow("");

        // ×
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => 
        { 
            gameManager.HideDetail();
            Sound.PlaySE("pyoko", 1.0f);
        });

        // マグネット1
        ClickEvent.SetOnClickEvent(roomGO["Magnet1"], () => { gameManager.ShowDetail("MagnetQuest"); } );

        // おにく
        ClickEvent.SetOnClickEvent(roomGO["Meat"], () => { GetItemMeat(); } );

        // 絵
        ClickEvent.SetOnClickEvent(roomGO["Picture"], () =>
        {
            if(UserData.nowStageNumber != Const.End_StageNumber) return;
            gameManager.ShowDetail("RefrigeratorSide");
        } );

        // マグネット2
        ClickEvent.SetOnClickEvent(roomGO["Magnet2"], () => { DoorOpen(); } );

        // たまご
        ClickEvent.SetOnClickEvent(roomGO["Egg"], () => { GetItemEgg(); } );

        ChangeImagesByFlag();
        yield return null;
    }

    void ChangeImagesByFlag()
    {
        // マグネット
        if(FlagModel.GetFlag(FlagModel.Key.MagnetQuestClear) || UserData.nowStageNumber == Const.End_StageNumber)
        {
            roomGO["Magnet1"].SetActive(false);
            roomGO["Magnet2"].SetActive(true);
        }

        // アイテム取得
        if(FlagModel.GetFlag(FlagModel.Key.GetItemMeat) || UserData.nowStageNumber == Const.End_StageNumber) roomGO["Meat"].SetActive(false);

        if(FlagModel.GetFlag(FlagModel.Key.GetItemEgg)) roomGO["Egg"].SetActive(false);
    }

    /// <summary>
    /// No flag is set here, so ChangeImagesByFlag has nothing from which to restore the open door.
    /// </summary>
    void DoorOpen()
    {
        roomGO["CloseObject"].SetActive(false);
        roomGO["OpenObject"].SetActive(true);

        Sound.PlaySE("small_door", 1.0f);
    }

    /// <summary>
    /// On a full bag only the alert runs, so the meat stays and no flag changes.
    /// </summary>
    void GetItemMeat()
    {
        // かばんがいっぱいならalert出す
        if(FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }

        // hashに肉追加
        gameManager.GetItem(Const.ITEM_MEAT, true);
        FlagModel.SetFlag(FlagModel.Key.GetItemMeat, true);
        gameManager.ShowTapText("GetItemMeat");

        ChangeImagesByFlag();
    }

    void GetItemEgg()
    {
        // In the start challenge stage the egg cannot be taken, and tapping it does nothing.
        if(UserData.nowStageNumber == Const.StartChallenge_StageNumber) return;

        // かばんがいっぱいならalert出す
        if(FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }

        gameManager.GetItem(26, true);
        // Setting this flag before ChangeImagesByFlag is what hides the egg.
        FlagModel.SetFlag(FlagModel.Key.GetItemEgg, true);
        gameManager.ShowTapText("GetItemEgg");

        ChangeImagesByFlag();
    }
}
