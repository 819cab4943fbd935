/*
 * Drives a room with two cave openings and a center door. Each Left or Right tap records a choice
 * in UserData.selectDoor and reloads the room, and after the fourth choice the recorded path is
 * compared with correctAnswer. A correct path sets CaveQuestClear and moves to room 6; a wrong one
 * clears the path and shows a return message when the room reloads. On stage 4 the door opens a
 * detail quest, and once that quest is cleared the Center object ends the stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Room5Controller : LayoutController
{
    GameManager gameManager;

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    // 扉の正解
    int[] correctAnswer = {0,2,1,1,2};
    bool isEpual = true;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;

        // シーン上のゲームオブジェクトを　OBJECT_GO　に取得
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow("B");
        
        ClickEvent.SetOnClickEvent(roomGO["Left"], () => { GoCave(1); });
        ClickEvent.SetOnClickEvent(roomGO["Right"], () => { GoCave(2); });
        ClickEvent.SetOnClickEvent(roomGO["DoorClose"], () => { if (UserData.nowStageNumber != 4) return; gameManager.ShowDetail("CenterDoorQuest"); });
        ClickEvent.SetOnClickEvent(roomGO["Center"], () => { Stage4Clear(); });
        ClickEvent.SetOnClickEvent(roomGO["Cat"], () => { gameManager.ShowTapText("OnClickWhiteCatR5"); });

        if(UserData.showReturnText) ShowReturnText();
        ChangeImagesByFlag(UserData.nowStageNumber);

        yield return null;
    }

    void ChangeImagesByFlag(int _stageNumber)
    {
        // Center is hidden once any cave choice is recorded and shows again only after caveNumber
        // returns to 0.
        if(UserData.caveNumber != 0) roomGO["Center"].SetActive(false);
        else if(UserData.nowStageNumber == 4) roomGO["Cat"].SetActive(true);

        // セット宝石したならドアが壊れているSprite
        if(FlagModel.GetFlag(FlagModel.Key.UseItemJewel)) roomGO["DoorJewel"].SetActive(true);

        // クリアしていたら壊れた扉を消す
        if(FlagModel.GetFlag(FlagModel.Key.CenterDoorQuestClear)){
            roomGO["DoorClose"].SetActive(false);
            roomGO["DoorJewel"].SetActive(false);
        }
    }

    // ステージのクリア
    void Stage4Clear()
    {
        // 扉の宝石を挿していればクリア
        if(!FlagModel.GetFlag(FlagModel.Key.CenterDoorQuestClear)) return;

        gameManager.ShowStageClear();
    }

    void GoCave(int _number)
    {
        // caveNumber counts choices from 1, so the fourth tap fills selectDoor[4]; selectDoor must
        // hold at least five entries.
        UserData.caveNumber++;
        UserData.selectDoor[UserData.caveNumber] = _number;
        Sound.PlaySE("Enter");

        if(UserData.caveNumber == 4) AnswerCheck();

        // Reloads the current room so ChangeImagesByFlag and the return text run again. After a
        // correct path, AnswerJudge has already set nowRoomNumber to 6, so this call also goes to
        // room 6.
        gameManager.ChangeRoom(UserData.nowRoomNumber);
    }

    void AnswerCheck(){
        for (int i = 0; i <= UserData.selectDoor.Length-1; i++) {
            if(!correctAnswer[i].Equals(UserData.selectDoor[i])) {
                isEpual = false;
                break;
            }
        }
        AnswerJudge();
    }

    void AnswerJudge(){
        if(!isEpual){
            // 最初からやり直す
            Debug.Log("不正解");
            isEpual = true;
            // Clearing the path and setting showReturnText makes the reload from GoCave show the
            // return message.
            UserData.selectDoor = new int[5];
            UserData.caveNumber = 0;
            UserData.showReturnText = true;
            ChangeImagesByFlag(UserData.nowStageNumber);

        }else{
            //クリア
            Debug.Log("正解");
            FlagModel.SetFlag(FlagModel.Key.CaveQuestClear,true);
            UserData.nowRoomNumber = 6;

            gameManager.ChangeRoom(UserData.nowRoomNumber);
            // 隠された部屋に行く
        }
    }

    void ShowReturnText() {
        gameManager.ShowTapText("FirstPlaceReturn");
        UserData.showReturnText = false;
    }

}
