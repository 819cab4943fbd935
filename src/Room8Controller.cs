/*
 * Drives the main room across several stages. OnActiveLayout caches transforms, registers tap
 * handlers and then sets up objects for UserData.nowStageNumber. At stage 5 the player drops a
 * button (item 19) with the pachinko set, digs snow four times to free the post, and opens the
 * door with key item 20, which ends the stage. At the StartChallenge and End stages the open door
 * and smoke effects appear, and the door leads to room 10. UserData.isAnimation stays true while
 * the button drop plays, and most handlers return early during it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Room8Controller : LayoutController
{
    //インスタンス
    GameManager gameManager;

    //トランスフォーム
    //ボタン
    Transform buttonTF;
    //煙アニメーション
    Animator smokeAM;
    //スモークトランスフォーム
    Transform smoke1TF;
    Transform smoke2TF;
    Transform smoke3TF;
    Transform smoke4TF;
    //スモークスプライト
    SpriteRenderer smoke1SR;
    SpriteRenderer smoke2SR;
    SpriteRenderer smoke3SR;
    SpriteRenderer smoke4SR;

    //中身
    public override System.Collections.IEnumerator OnActiveLayout()
    {
        // This is a room rather than a close-up, so the detail flag is cleared here while the
        // detail controllers set it true.
        UserData.isDetail = false;

        //オブジェクト情報の取得
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;

        //リファレンスをキャッシュしておく
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        //トランスフォーム
        buttonTF = roomGO["Button"].transform;
        smokeAM = roomGO["Smoke1"].GetComponent<Animator>();
        smoke1TF = roomGO["Smoke1_1"].transform;
        smoke2TF = roomGO["Smoke1_2"].transform;
        smoke3TF = roomGO["Smoke1_3"].transform;
        smoke4TF = roomGO["Smoke1_4"].transform;

        //スプライト
        smoke1SR = smoke1TF.gameObject.GetComponent<SpriteRenderer>();
        smoke2SR = smoke2TF.gameObject.GetComponent<SpriteRenderer>();
        smoke3SR = smoke3TF.gameObject.GetComponent<SpriteRenderer>();
        smoke4SR = smoke4TF.gameObject.GetComponent<SpriteRenderer>();

        //矢印のセット
        gameManager.SetArrow("LR");

        //イージングの設定
        DOTween.Init();
        // Sets the default ease for tweens created afterwards, including the button drop sequence.
        DOTween.defaultEaseType = Ease.Linear;

        //扉
        ClickEvent.SetOnClickEvent(roomGO["DoorOpen"], () =>
        {
            //処理中は処理を中断
            if(UserData.isAnimation) { return; }

            OnClickDoorOpen();
        });


        //ポスト
        ClickEvent.SetOnClickEvent(roomGO["Post"], () =>
        {
            //処理中は処理を中断
            if(UserData.isAnimation) { return; }
            //雪を溶かしたら処理できるように
            if(UserData.nowStageNumber != 5) { return; }
            // The post opens only after all four digs, the same count at which the snow collider
            // is turned off.
            if(UserData.useShovelCount != 4) { return; }
            gameManager.ShowDetail("PostQuest");
        });


        //発電所
        ClickEvent.SetOnClickEvent(roomGO["PowerPlant"], () =>
        {
            //処理中は処理を中断
            if(UserData.isAnimation) { return; }
            //最初の部屋の時だけ処理
            if(UserData.nowStageNumber != 5) { return; }
            gameManager.ShowDetail("PowerPlant");
        });

        //ステンドグラス
        ClickEvent.SetOnClickEvent(roomGO["Window1"], () =>
        {
            //処理中は処理を中断
            if(UserData.isAnimation) { return; }
            UserData.windowNumber = 1;
            gameManager.ShowDetail("Window");
        });

        //ステンドグラス
        ClickEvent.SetOnClickEvent(roomGO["Window2"], () =>
        {
            //処理中は処理を中断
            if(UserData.isAnimation) { return; }
            UserData.windowNumber = 2;
            gameManager.ShowDetail("Window");
        });


        //パチンコ玉押す,ボタン取得
        ClickEvent.SetOnClickEvent(roomGO["Button"], () =>
        {
            //処理中は処理を中断
            if(UserData.isAnimation) { return; }
            // One object serves two steps: before the pachinko set is used a tap tries to use it,
            // and afterwards the same tap picks up the button.
            if(!FlagModel.GetFlag(FlagModel.Key.UseItemPachinkoSet))
            {
                UseItemPachinkoSet();
            }
            else
            {
                GetItemButton();
            }
        });

        //シャベル
        ClickEvent.SetOnClickEvent(roomGO["SnowCollider"], () => UseItemShovel(), true);
        //鍵
        ClickEvent.SetOnClickEvent(roomGO["DoorClose"], () => UseItemKey());


        //説明する白猫
        ClickEvent.SetOnClickEvent(roomGO["Cat"], () => gameManager.ShowTapText("OnClickWhiteCatR8"));

        //フラグに応じて画像の表示、非表示
        FirstRoomImage(UserData.nowStageNumber);

        //アイテム使った時の雪溶ける処理
        if(FlagModel.GetFlag(FlagModel.Key.UseItemLighter))
        {
            // Sent after Smoke1 is shown (stage 6 only): an inactive animator drops the trigger.
            smokeAM.SetTrigger("Move");
        }

        yield return null;
    }

    //現在のステージクリア状態に合わせて最初の部屋の状態をセットする
    private void FirstRoomImage(int _stageNumber)
    {
        // Only turns objects on: stage 5 shows the snow, button, locked door and cat, while the
        // two later stages show only the open door.
        switch (_stageNumber)
        {
            case 5:
                roomGO["Snow"].SetActive(true);
                roomGO["SnowCollider"].SetActive(true);
                roomGO["Button"].SetActive(true);
                roomGO["DoorClose"].SetActive(true);
                roomGO["Cat"].SetActive(true);
                break;
            case Const.StartChallenge_StageNumber:
                roomGO["DoorOpen"].SetActive(true);
                break;
            case Const.End_StageNumber:
                roomGO["DoorOpen"].SetActive(true);
                break;
            default:
                break;
        }

        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    //フラグに応じて表示を変更
    private void ChangeImagesByFlag(int _stageNumber)
    {
        switch (_stageNumber)
        {
            case 5:
                //パチンコ屋押した？
                if (FlagModel.GetFlag(FlagModel.Key.UseItemPachinkoSet))
                {
                    // This is the end point of DropButtonAnimation's last move, so a player who
                    // returns after the drop sees the button already in place.
                    buttonTF.localPosition = new Vector3(110, -60, -20);
                }

                //ボタン取得した？
                if (FlagModel.GetFlag(FlagModel.Key.GetItemButton))
                {
                    buttonTF.gameObject.SetActive(false);
                }


                //雪を溶かす回数で画像切り変え
                if (UserData.useShovelCount == 1)
                {
                    roomGO["Snow1"].SetActive(false);
                    roomGO["Snow2"].SetActive(true);
                }
                else if (UserData.useShovelCount == 2)
                {
                    roomGO["Snow2"].SetActive(false);
                    roomGO["Snow3"].SetActive(true);
                }
                else if (UserData.useShovelCount == 3)
                {
                    roomGO["Snow3"].SetActive(false);
                    roomGO["Snow4"].SetActive(true);
                }
                else if (UserData.useShovelCount == 4)
                {
                    roomGO["Snow4"].SetActive(false);
                    roomGO["SnowCollider"].SetActive(false);
                }
                else
                {
                    roomGO["Snow1"].SetActive(true);
                }

                //扉の鍵
                if (FlagModel.GetFlag(FlagModel.Key.UseItemKey2))
                {
                    roomGO["DoorClose"].SetActive(false);
                    roomGO["DoorOpen"].SetActive(true);
                }

                break;
            case Const.StartChallenge_StageNumber:
                //煙
                if (FlagModel.GetFlag(FlagModel.Key.UseItemLighter))
                {
                    roomGO["Smoke1"].SetActive(true);
                }
                break;
            case Const.End_StageNumber:
                //そり運びことり壊した時の処理
                if (FlagModel.GetFlag(FlagModel.Key.UseItemSledBreak))
                {
                    roomGO["Smoke2"].SetActive(true);
                }
                break;
            default:
                break;
        }
    }


    //パチンコ玉を押す
    private void UseItemPachinkoSet()
    {
        //パチンコ屋を持っていない
        if (UserData.selectedItem != 18)
        {
            //一応違うパターン用意。空の皿持ってると反応する
            if (UserData.selectedItem == 16)
            {
                gameManager.ShowTapText("UseItemPachinkoSetBefore_Null");
            }
            else
            {
                gameManager.ShowTapText("UseItemPachinkoSetBefore");
            }
            return;
        }

        gameManager.UseItem(false);
        Sound.PlaySE("pachinko", 1.0f);

        FlagModel.SetFlag(FlagModel.Key.UseItemPachinkoSet, true);

        DropButtonAnimation();
    }

    //ボタン押して落ちてくるアニメーション
    private void DropButtonAnimation()
    {
        //アニメーション
        DOTween.Sequence()
            .OnStart(() =>
            {
                UserData.isAnimation = true;
            })
            //ボタンを動かす処理
            .Append(
                buttonTF.DOLocalMove
                (
                    new Vector3(0, 80, -20),
                    0.8f,
                    false
                )
                .SetDelay(0.2f)
            )
            .Append(
                buttonTF.DOLocalMove
                (
                    new Vector3(40, 20, -20),
                    0.5f,
                    false
                )
            )
            .Append(
                buttonTF.DOLocalMove
                (
                    new Vector3(110, -60, -20),
                    0.6f,
                    false
                )
            )
            .OnComplete(() =>
            {
                UserData.isAnimation = false;

            }).Play();
    }

    //ボタンを獲得
    private void GetItemButton()
    {
        if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }

        gameManager.GetItem(19);
        FlagModel.SetFlag(FlagModel.Key.GetItemButton, true);
        gameManager.ShowTapText("GetItemButton");

        //フラグに応じて置き場の変更
        ChangeImagesByFlag(UserData.nowStageNumber);
    }


    //シャベルを使う
    private void UseItemShovel()
    {
        //シャベルを持っていない
        if (UserData.selectedItem != 1)
        {
            gameManager.ShowTapText("UseItemShovelBeforeR8");
            return;
        }

        // Counts only when the shovel is selected, and the shovel is used up on the fourth dig;
        // for example, the third dig sets the count to 3 and shows Snow4.
        UserData.useShovelCount++;
        Sound.PlaySE("Dig_in", 1.0f);

        //雪を溶かし終わったか、溶かしてない
        if (UserData.useShovelCount == 4)
        {
            gameManager.UseItem(false);
            FlagModel.SetFlag(FlagModel.Key.UseItemShovel2, true);
        }

        //フラグに応じて置き場の変更
        ChangeImagesByFlag(UserData.nowStageNumber);
    }


    //鍵を使う
    private void UseItemKey()
    {
        //タイヤの鍵を持っていない
        if (UserData.selectedItem != 20)
        {
            gameManager.ShowTapText("UseItemDoorKeyBefore");
            return;
        }

        gameManager.UseItem(false);
        Sound.PlaySE("key_open", 1.0f);

        //フラグに応じて置き場の変更
        FlagModel.SetFlag(FlagModel.Key.UseItemKey2, true);
        ChangeImagesByFlag(UserData.nowStageNumber);
    }



    //ドアを開ける
    private void OnClickDoorOpen()
    {
        //最初の部屋ならステージクリア処理
        if (UserData.nowStageNumber == 5) {
            // At stage 5 the open door ends the stage instead of moving to another room.
            gameManager.ShowStageClear();
        }
        //それ以外は次の部屋へ移動
        else
        {
            //処理中は処理を中断
            if(UserData.isAnimation) { return; }
            // Stores the room number in UserData before changing rooms, so the saved room matches
            // the one shown.
            UserData.nowRoomNumber = 10;
            gameManager.ChangeRoom(UserData.nowRoomNumber);
        }
    }

    /// <summary>
    /// Shared by every instance of this class and replaced with ObjectController.ObjectGO on each
    /// activation.
    /// </summary>
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
