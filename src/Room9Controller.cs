/*
 * Runs one room across several stages, with UserData.nowStageNumber choosing which objects appear
 * and which clicks respond. OnActiveLayout collects the room's child objects into roomGO, binds
 * the click handlers, may play the one-time thaw sequence, and then builds the visible state. That
 * state is rebuilt in two steps: FirstRoomImage sets a base layout for the stage, and
 * ChangeImagesByFlag overrides it from saved FlagModel flags. The item handlers call
 * ChangeImagesByFlag again after changing a flag, so the scene follows the new flag at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Room9Controller : LayoutController {

    GameManager gameManager;

    //GameObject取得
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout() {
		UserData.isDetail = false;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;

        // Looked up by name on every activation, so a scene without an object named GameManager
        // fails here.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow("L");

        ClickEvent.SetOnClickEvent(roomGO["Base"], () => {
            // The statue detail only opens on the StartChallenge stage, and only until its quest
            // is cleared.
            if (FlagModel.GetFlag(FlagModel.Key.BathStatueQuestClear)) return;
            if (UserData.nowStageNumber != Const.StartChallenge_StageNumber) return;
            gameManager.ShowDetail("BathStatueQuest");
        });

        ClickEvent.SetOnClickEvent(roomGO["Kago"], () => {
            gameManager.ShowDetail("Kago");
        });

        ClickEvent.SetOnClickEvent(roomGO["Pachinko"], () => {
            GetItemPachinko();
        });

        ClickEvent.SetOnClickEvent(roomGO["Mouse"], () => {
            UseItemHotEgg();
        });

        ClickEvent.SetOnClickEvent(roomGO["SledBreak2"], () => {
            GetItemSledBreak();
        });

        ClickEvent.SetOnClickEvent(roomGO["Water"], () => {
            UseItemKago();
        });

        ClickEvent.SetOnClickEvent(roomGO["Cat1"], () => {
            gameManager.ShowTapText("OnClickWhiteCatR9");                        
        });

        ClickEvent.SetOnClickEvent(roomGO["Cat2"], () => {
            gameManager.ShowTapText("OnClickWhiteCatR9After");
        });

        ClickEvent.SetOnClickEvent(roomGO["Boss"], () => {
            if (UserData.nowStageNumber == Const.StartChallenge_StageNumber) {
                // On the StartChallenge stage the boss text is shown only while OnClickBossR9St6
                // is unset; once it is set, the tap does nothing.
                if (FlagModel.GetFlag(FlagModel.Key.OnClickBossR9St6)) return;
                gameManager.ShowTapText("OnClickBossR9St6");
            } else {
                gameManager.ShowTapText("OnClickBossR9");                
            }
        });

        //削りあにめーしょん
        if (FlagModel.GetFlag(FlagModel.Key.OnClickSled) && !FlagModel.GetFlag(FlagModel.Key.SledAnimationEnd)) {
            // This runs before FirstRoomImage, so the flag is already set when ChangeImagesByFlag
            // reveals Boss and SledBreak1 on the StartChallenge stage.
            FlagModel.SetFlag(FlagModel.Key.SledAnimationEnd, true);
        }

        //岩を溶かす演出(一度のみ)
        if (FlagModel.GetFlag(FlagModel.Key.BathStatueQuestClear) && !FlagModel.GetFlag(FlagModel.Key.OnWaterSound)) {
            // OnWaterSound is only set in the sequence's OnComplete, so the thaw replays on each
            // activation until one run completes.
            SnowThawAnimation();
        }

        FirstRoomImage(UserData.nowStageNumber);

        yield return null;

    }


    /// <summary>
    /// Only stage 5, StartChallenge_StageNumber and End_StageNumber get objects switched on; any
    /// other stage keeps the scene's defaults. For example, stage 5 turns on Snow, StatueSnow and
    /// Pachinko, and ChangeImagesByFlag then hides Pachinko again if GetItemPachinko is set.
    /// </summary>
    void FirstRoomImage(int _stageNumber) {
        switch (_stageNumber) {
            case 5:
                roomGO["Snow"].SetActive(true);
                roomGO["StatueSnow"].SetActive(true);
                roomGO["Pachinko"].SetActive(true);
                break;
            case Const.StartChallenge_StageNumber:
                roomGO["Snow"].SetActive(true);
                roomGO["StatueSnow"].SetActive(true);
                roomGO["Cat1"].SetActive(true);
                break;
            case Const.End_StageNumber:
                roomGO["Steam"].SetActive(true);
                roomGO["Boss"].SetActive(true);
                roomGO["Mouse"].SetActive(true);
                roomGO["SledBreak2"].SetActive(true);
                roomGO["StatueWater"].SetActive(true);
                break;
            default:
                break;
        }

        //他ステージから来た時の初期表示(フラグを見て判定)
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    void ChangeImagesByFlag(int _stageNumber) {
        switch (_stageNumber) {
            case 5:
                if (FlagModel.GetFlag(FlagModel.Key.GetItemPachinko)) roomGO["Pachinko"].SetActive(false);
                break;
            case Const.StartChallenge_StageNumber:
                // After the thaw, this reproduces the end state of SnowThawAnimation without
                // replaying it: water statue, steam and the second cat.
                if (FlagModel.GetFlag(FlagModel.Key.OnWaterSound)) {
                    roomGO["StatueSnow"].SetActive(false);
                    roomGO["StatueWater"].SetActive(true);

                    roomGO["Snow"].SetActive(false);
                    roomGO["Steam"].SetActive(true);

                    roomGO["Cat1"].SetActive(false);
                    roomGO["Cat2"].SetActive(true);
                }
                if (FlagModel.GetFlag(FlagModel.Key.SledAnimationEnd)) {
                    roomGO["Boss"].SetActive(true);
                    roomGO["SledBreak1"].SetActive(true);
                }
                break;
            case Const.End_StageNumber:
                if (FlagModel.GetFlag(FlagModel.Key.GetItemSledBreak)) roomGO["SledBreak2"].SetActive(false);
                // UseItemKago sets this flag from any stage, but Kago is only shown when the
                // current stage is End_StageNumber.
                if (FlagModel.GetFlag(FlagModel.Key.UseItemKago)) roomGO["Kago"].SetActive(true);
                break;
            default:
                break;
        }
    }

    void GetItemPachinko() {
        
        // A full inventory stops the pickup before the flag is set, so the Pachinko stays in place
        // and can be tapped again.
        if (FlagModel.GetFlag(FlagModel.Key.ItemMax)) {
            gameManager.IsItemMax();
            return;
        }

        gameManager.GetItem(16, true);
        FlagModel.SetFlag(FlagModel.Key.GetItemPachinko, true);
        gameManager.ShowTapText("GetItemPachinko");
        ChangeImagesByFlag(UserData.nowStageNumber);

    }

    void SnowThawAnimation() {

        // The snow and the snowy statue fade to alpha 0 over 1s, the snow after a 0.5s delay.
        // Steam fades to alpha 1 over 1.5s, so it is switched on in OnStart first.
        // UserData.isAnimation stays true from start to completion.
        Sequence mySequence = DOTween.Sequence();

        mySequence//雪をだんだん消す
            .OnStart(() => {
                UserData.isAnimation = true;
                roomGO["StatueWater"].SetActive(true);
                roomGO["Steam"].SetActive(true);
                Sound.PlaySE("special");
            })
            .Append(roomGO["Snow"].GetComponent<SpriteRenderer>().DOFade(0, 1f).SetDelay(0.5f))
            .Join(roomGO["StatueSnow"].GetComponent<SpriteRenderer>().DOFade(0, 1f))
            .Join(roomGO["Steam"].GetComponent<SpriteRenderer>().DOFade(1, 1.5f))
            .OnComplete(() => {
                UserData.isAnimation = false;
                roomGO["Cat1"].SetActive(false);
                roomGO["Cat2"].SetActive(true);
                FlagModel.SetFlag(FlagModel.Key.OnWaterSound, true);
            });

        mySequence.Play();

    }


    void StageClear6() {
        gameManager.ShowStageClear();
    }

    void OnClickMouse() {

        // The tap toggles the egg bubble, and its text only shows when the bubble opens.
        if (!roomGO["FukidashiEgg"].activeInHierarchy) {
            roomGO["FukidashiEgg"].SetActive(true);
            gameManager.ShowTapText("OnClickMouse");
        } else {
            roomGO["FukidashiEgg"].SetActive(false);
        }

    }

    void GetItemSledBreak() {

        if (FlagModel.GetFlag(FlagModel.Key.ItemMax)) {
            gameManager.IsItemMax();
            return;
        }

        gameManager.GetItem(Const.ITEM_SLED_BREAK, true);
        FlagModel.SetFlag(FlagModel.Key.GetItemSledBreak, true);
        gameManager.ShowTapText("GetItemSledBreak");
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    void UseItemKago() {

        // Only item 28 is consumed here. Item 29 only shows a hint, and any other selection is
        // ignored.
        switch (UserData.selectedItem) {
            case 28:
                gameManager.UseItem(false);
                FlagModel.SetFlag(FlagModel.Key.UseItemKago, true);
                Sound.PlaySE("pyoko");
                ChangeImagesByFlag(UserData.nowStageNumber);

                break;
            case 29:
                gameManager.ShowTapText("UseItemKagoBefore");
                break;
            default:
                break;
        }

    }

    void UseItemHotEgg() {

        // Once the egg has been used, every later tap only shows the follow-up text.
        if (FlagModel.GetFlag(FlagModel.Key.UseItemHotEgg)) {
            gameManager.ShowTapText("UseItemHotEggAfter");
            return;
        }

        switch (UserData.selectedItem) {

            case 29:
                gameManager.UseItem(false);
                FlagModel.SetFlag(FlagModel.Key.UseItemHotEgg, true);
                // The bubble is hidden before the cheese is granted, so it does not stay open
                // after the trade.
                roomGO["FukidashiEgg"].SetActive(false);
                GetItemCheese();
                break;
            default:

                OnClickMouse();
                break;
        }

    }

    void GetItemCheese() {

        if (FlagModel.GetFlag(FlagModel.Key.ItemMax)) {
            gameManager.IsItemMax();
            return;
        }

        gameManager.GetItem(Const.ITEM_CHEESE_BLACK, true);
        FlagModel.SetFlag(FlagModel.Key.GetItemCheese, true);
        gameManager.ShowTapText("GetItemCheese");
        ChangeImagesByFlag(UserData.nowStageNumber);
    }


}
