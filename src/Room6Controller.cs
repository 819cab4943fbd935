/*
 * Sets up the room reached after the cave path, whose contents depend on the stage. On stage 3 it
 * offers a blanket and a padlock quest whose later state gives a fishing rod. On stage 4 a
 * treasure box opens with the selected item and then gives a jewel. Each pickup checks the ItemMax
 * flag, records a flag and calls ChangeImagesByFlag, which swaps objects to match every flag
 * already set. Entering the room also clears the cave path held in UserData.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Room6Controller : LayoutController
{
    GameManager gameManager;

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;

        // シーン上のゲームオブジェクトを　OBJECT_GO　に取得
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow("B");

        // Entering here discards any cave choices, so Room5 counts from zero again.
        UserData.selectDoor = new int[5];
        UserData.caveNumber = 0;
        
        ClickEvent.SetOnClickEvent(roomGO["PadlockQuest1"], () => { gameManager.ShowDetail("PadlockQuest"); });
        ClickEvent.SetOnClickEvent(roomGO["Blanket"], () => { GetItemBlanket(); });
        // PadlockQuest2 is the state shown after the padlock is solved, so tapping it gives the
        // fishing rod.
        ClickEvent.SetOnClickEvent(roomGO["PadlockQuest2"], () => { GetItemFishingRod(); });
        ClickEvent.SetOnClickEvent(roomGO["TreasureBox1"], () => { UseItemKey(); });
        ClickEvent.SetOnClickEvent(roomGO["TreasureBox2"], () => { GetItemJewel(); });
        ClickEvent.SetOnClickEvent(roomGO["Cat"], () => { gameManager.ShowTapText("OnClickWhiteCatR6"); });

        FirstRoomImage(UserData.nowStageNumber);

        yield return null;
    }

    /// <summary>
    /// Turns on the starting objects for stages 3 and 4, then lets ChangeImagesByFlag hide or
    /// replace them. Other stages activate nothing here.
    /// </summary>
    void FirstRoomImage(int _stageNumber)
    {
        //フラグ建てとく
        FlagModel.SetFlag(FlagModel.Key.FirstRoomImageSet6,true);

        switch(_stageNumber){
            case 3:
                roomGO["PadlockQuest1"].SetActive(true);
                roomGO["Blanket"].SetActive(true);
                roomGO["Cat"].SetActive(true);
                break;
            case 4:
                roomGO["PadlockQuest3"].SetActive(true);
                roomGO["TreasureBox1"].SetActive(true);
                break;
        }

        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    void ChangeImagesByFlag(int _stageNumber)
    {
        // Checks run in progress order. When both PadlockQuestClear and GetItemFishingRod are set,
        // PadlockQuest2 is turned on and then off again, leaving only PadlockQuest3.
        switch(_stageNumber){
            case 3:
                // 毛布を取得済み
                if(FlagModel.GetFlag(FlagModel.Key.GetItemBlanket)) roomGO["Blanket"].SetActive(false);

                // パドロッククエストクリア済み
                if(FlagModel.GetFlag(FlagModel.Key.PadlockQuestClear)) 
                {
                    roomGO["PadlockQuest1"].SetActive(false);
                    roomGO["PadlockQuest2"].SetActive(true);
                }

                // 釣竿を取得済み
                if(FlagModel.GetFlag(FlagModel.Key.GetItemFishingRod))
                {
                    roomGO["PadlockQuest2"].SetActive(false);
                    roomGO["PadlockQuest3"].SetActive(true);
                }
                break;
            
            // Stage 4 follows the same chain: TreasureBox1, then TreasureBox2 after the key is
            // used, then TreasureBox3 after the jewel is taken.
            case 4:
                // 鍵を使用済み
                if(FlagModel.GetFlag(FlagModel.Key.UseItemKey))
                {
                    roomGO["TreasureBox1"].SetActive(false);
                    roomGO["TreasureBox2"].SetActive(true);
                }

                //宝石を取得済み
                if(FlagModel.GetFlag(FlagModel.Key.GetItemJewel))
                {
                    roomGO["TreasureBox2"].SetActive(false);
                    roomGO["TreasureBox3"].SetActive(true);
                }
                break;

        }
    }

    // アイテムを取得する（Blanket）
    void GetItemBlanket()
    {
        // When ItemMax is set, nothing is granted and the flag stays unset, so the blanket stays
        // visible and can be tapped again later.
        if(FlagModel.GetFlag(FlagModel.Key.ItemMax)) {
            gameManager.IsItemMax();
        }else{
            gameManager.GetItem(8,true);
            // The flag must be set before ChangeImagesByFlag runs, or the blanket would stay
            // visible after being taken.
            FlagModel.SetFlag(FlagModel.Key.GetItemBlanket,true);
            gameManager.ShowTapText("GetItemBlanket");
            ChangeImagesByFlag(UserData.nowStageNumber);
        }
    }

    // アイテムを取得する（FishingRod）
    void GetItemFishingRod()
    {
        if(FlagModel.GetFlag(FlagModel.Key.ItemMax)) {
            gameManager.IsItemMax();
        }else{
            gameManager.GetItem(9,true);
            FlagModel.SetFlag(FlagModel.Key.GetItemFishingRod,true);
            gameManager.ShowTapText("GetItemFishingRod");
            ChangeImagesByFlag(UserData.nowStageNumber);
        }
    }

    // アイテムを使う（鍵）
    void UseItemKey()
    {
        // アイテムを選択していなかったら
        if(UserData.selectedItem != 14) {
            // Any selected item other than 14, including none, only shows a hint text.
            gameManager.ShowTapText("UseItemKeyBefore");
        }else{
            // UseItem(false) runs before the flag is set, and the refresh then swaps TreasureBox1
            // for TreasureBox2.
            gameManager.UseItem(false);
            Sound.PlaySE("key_open");
            FlagModel.SetFlag(FlagModel.Key.UseItemKey,true);
            ChangeImagesByFlag(UserData.nowStageNumber);
        }
    }

    // アイテムを取得する（Jewel）
    void GetItemJewel()
    {
        if(FlagModel.GetFlag(FlagModel.Key.ItemMax)) {
            gameManager.IsItemMax();
        }else{
            // Taking the jewel sets GetItemJewel, which ChangeImagesByFlag uses to swap
            // TreasureBox2 for TreasureBox3. Room5 checks a different flag, UseItemJewel, for its
            // door.
            gameManager.GetItem(15,true);
            FlagModel.SetFlag(FlagModel.Key.GetItemJewel,true);
            gameManager.ShowTapText("GetItemJewel");
            ChangeImagesByFlag(UserData.nowStageNumber);
        }
    }

}
