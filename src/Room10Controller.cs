/*
 * Runs the main view of this room, whose objects and taps differ between the start challenge stage
 * and the end stage. OnActiveLayout binds taps on the refrigerator, the saw, both fireplace
 * colliders, the cheese and the steam. FirstRoomImage then turns on the objects each stage starts
 * with, and ChangeImagesByFlag applies the saved flags on top. Each pickup or item use sets its
 * flag and calls ChangeImagesByFlag again, so the visible objects follow the flags. In the end
 * stage, each fireplace step reveals the next object: using the pot shows the cheese, using the
 * cheese shows the steam, and taking the fondue hides the cheese.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class Room10Controller : LayoutController
{
    private GameManager gameManager;
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // 矢印
        gameManager.SetArrow("BR");

        // 冷蔵庫
        ClickEvent.SetOnClickEvent(roomGO["Refrigerator"], () => { gameManager.ShowDetail("Refrigerator"); } );

        // ノコギリ
        ClickEvent.SetOnClickEvent(roomGO["Ax"], () => { GetItemAx(); } );

        // 暖炉内のアイテム使用
        ClickEvent.SetOnClickEvent(roomGO["InFireplaceCollider"], () => 
        {
            // In this stage one collider serves three steps in order. The first tap takes the
            // paper, then taps try the firewood until that flag is set, and after that every tap
            // goes to the lighter.
            if(UserData.nowStageNumber == Const.StartChallenge_StageNumber)
            {
                if(!FlagModel.GetFlag(FlagModel.Key.GetItemPaper))
                {
                    GetItemPaper();
                }
                else if(!FlagModel.GetFlag(FlagModel.Key.UseItemFirewood2))
                {
                    UseItemFirewood();
                }
                else
                {
                    UseItemLighter();
                }
            }
            else if(UserData.nowStageNumber == Const.End_StageNumber)
            {
                // Only the end stage reaches this branch; in any other stage, a tap on this
                // collider does nothing.
                UseItemSledBreak();
            }
        } );

        // 暖炉上のアイテム使用
        ClickEvent.SetOnClickEvent(roomGO["OnFireplaceCollider"], () => { UseItemPot(); } );

        // チーズ
        ClickEvent.SetOnClickEvent(roomGO["Cheese"], () => { UseItemCheese(); } );

        // 湯気
        ClickEvent.SetOnClickEvent(roomGO["Steam"], () => { GetItemCheeseFondue(); } );

        FirstRoomImage(UserData.nowStageNumber);
        yield return null;
    }

    private void FirstRoomImage(int _stageNumber)
    {
        // Stages other than these two enable nothing here, and ChangeImagesByFlag changes nothing
        // for them either.
        switch(_stageNumber)
        {
            case Const.StartChallenge_StageNumber:
                roomGO["Ax"].SetActive(true);
                roomGO["Paper"].SetActive(true);
                roomGO["Magnet1"].SetActive(true);
                break;
            case Const.End_StageNumber:
                roomGO["Wood"].SetActive(true);
                // The wood is drawn at half alpha until the sled break is used, when
                // ChangeImagesByFlag sets its alpha back to 1 and swaps the small fire for the big
                // one.
                roomGO["Wood"].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
                roomGO["FireSmall"].SetActive(true);
                roomGO["Magnet2"].SetActive(true);
                break;
        }

        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    void ChangeImagesByFlag(int _stageNumber)
    {
        switch(_stageNumber)
        {
            case Const.StartChallenge_StageNumber:
                // ノコギリ
                if(FlagModel.GetFlag(FlagModel.Key.GetItemAx))
                    roomGO["Ax"].SetActive(false);
                
                // ペラ紙
                if(FlagModel.GetFlag(FlagModel.Key.GetItemPaper))
                    roomGO["Paper"].SetActive(false);

                // マグネット
                if(FlagModel.GetFlag(FlagModel.Key.MagnetQuestClear))
                {
                    // Once the magnet quest is cleared, the first magnet gives way to the second.
                    roomGO["Magnet1"].SetActive(false);
                    roomGO["Magnet2"].SetActive(true);
                }

                // まき
                if(FlagModel.GetFlag(FlagModel.Key.UseItemFirewood2))
                    roomGO["Wood"].SetActive(true);

                // 火力
                if(FlagModel.GetFlag(FlagModel.Key.UseItemLighter))
                    roomGO["FireBig"].SetActive(true);
                break;

            case Const.End_StageNumber:
                // まき
                if(FlagModel.GetFlag(FlagModel.Key.UseItemSledBreak))
                {
                    roomGO["Wood"].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
                    roomGO["FireSmall"].SetActive(false);
                    roomGO["FireBig"].SetActive(true);
                }

                // ポット
                if(FlagModel.GetFlag(FlagModel.Key.UseItemPot))
                {
                    // Hiding the collider means the pot cannot be used again, and the cheese
                    // appears in its place.
                    roomGO["OnFireplaceCollider"].SetActive(false);
                    roomGO["Cheese"].SetActive(true);
                }

                // 湯気
                if(FlagModel.GetFlag(FlagModel.Key.UseItemCheese))
                    roomGO["Steam"].SetActive(true);

                // チーズ
                if(FlagModel.GetFlag(FlagModel.Key.GetItemCheeseFondue))
                    roomGO["Cheese"].SetActive(false);
                break;
        }
    }

    /// <summary>
    /// On a full bag only the alert runs. The saw stays visible and no flag changes.
    /// </summary>
    void GetItemAx()
    {
        // かばんがいっぱいならalert出す
        if(FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }

        gameManager.GetItem(Const.ITEM_AX, true);
        FlagModel.SetFlag(FlagModel.Key.GetItemAx, true);
        gameManager.ShowTapText("GetItemAx");

        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    void GetItemPaper()
    {
        // かばんがいっぱいならalert出す
        if(FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }

        gameManager.GetItem(Const.ITEM_PAPER, true);
        FlagModel.SetFlag(FlagModel.Key.GetItemPaper, true);
        gameManager.ShowTapText("GetItemPaper");

        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    void UseItemFirewood()
    {
        // まきを選択していない時の処理
        if(UserData.selectedItem != Const.ITEM_FIREWOOD_2) 
        {
            // アイテムがライターかラタンの棒なら
            if(UserData.selectedItem == Const.ITEM_LIGHTER)
            {
                gameManager.ShowTapText("UseItemFirewoodBefore1");
            }
            else if(UserData.selectedItem == Const.ITEM_RATTANROD)
            {
                gameManager.ShowTapText("UseItemFirewoodBefore2");
            }

            // Any other selected item ends here with no text.
            return;
        }

        // アイテム使用
        gameManager.UseItem(false);
        Sound.PlaySE("pyoko", 1.0f);

        // This flag shows the wood and sends later taps on the fireplace to UseItemLighter.
        FlagModel.SetFlag(FlagModel.Key.UseItemFirewood2, true);
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    void UseItemLighter()
    {
        // Stops the lighter from being used a second time once the big fire is lit.
        if(FlagModel.GetFlag(FlagModel.Key.UseItemLighter)) return;

        // ライター使用
        if(UserData.selectedItem != Const.ITEM_LIGHTER) return;

        // アイテム使用
        gameManager.UseItem(false);
        Sound.PlaySE("match", 1.0f);

        FlagModel.SetFlag(FlagModel.Key.UseItemLighter, true);
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    void UseItemSledBreak()
    {
        // そりを選択していない時の処理
        if(UserData.selectedItem != Const.ITEM_SLED_BREAK) 
        {
            // Once the sled break has been used, a wrong item gets no hint.
            if(FlagModel.GetFlag(FlagModel.Key.UseItemSledBreak)) return;
            gameManager.ShowTapText("UseItemSledBreakBefore");
            return;
        }

        // アイテム使用
        gameManager.UseItem(false);

        FlagModel.SetFlag(FlagModel.Key.UseItemSledBreak, true);
        // No sound plays for this use; the tap text is the only feedback.
        gameManager.ShowTapText("UseItemSledBreak");
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    void UseItemPot()
    {
        // かまを選択していない時の処理
        if(UserData.selectedItem != Const.ITEM_POT) 
        {
            // アイテムが黒いチーズなら
            if(UserData.selectedItem == Const.ITEM_CHEESE_BLACK)
            {
                // A selected black cheese gets its own hint, and any other item gets the pot hint.
                gameManager.ShowTapText("UseItemCheeseBefore");
            }
            else
            {
                gameManager.ShowTapText("UseItemPotBefore");
            }
            return;
        }

        // アイテム使用
        gameManager.UseItem(false);

        FlagModel.SetFlag(FlagModel.Key.UseItemPot, true);
        Sound.PlaySE("pyoko", 1.0f);
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    void UseItemCheese()
    {
        // The cheese is used once. Later taps on it return here, whatever item is selected.
        if(FlagModel.GetFlag(FlagModel.Key.UseItemCheese)) return;

        // チーズを選択していない時の処理
        if(UserData.selectedItem != Const.ITEM_CHEESE_BLACK) return;

        // アイテム使用
        gameManager.UseItem(false);

        // This flag makes the steam appear, and the fondue is picked up from the steam.
        FlagModel.SetFlag(FlagModel.Key.UseItemCheese, true);
        Sound.PlaySE("pyoko", 1.0f);
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    void GetItemCheeseFondue()
    {
        // The fondue is taken once; the steam stays in view after that.
        if(FlagModel.GetFlag(FlagModel.Key.GetItemCheeseFondue)) return;

        // かばんがいっぱいならalert出す
        if(FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }

        gameManager.GetItem(Const.ITEM_CHEESE_FONDUE, true);
        // This flag blocks a second pickup through the guard at the top and hides the cheese
        // object.
        FlagModel.SetFlag(FlagModel.Key.GetItemCheeseFondue, true);
        gameManager.ShowTapText("GetItemCheeseFondue");

        ChangeImagesByFlag(UserData.nowStageNumber);
    }
}
