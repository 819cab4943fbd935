/*
 * Shows the raccoon dog detail view, with a close button, a slide and a knit item to pick up. The
 * slide opens the raccoon dog quest, but only in the end stage. ChangeImagesByFlag swaps the slide
 * to its open image once the quest is cleared and hides the knit once it is taken. It runs on
 * activation and again after the pickup, so the view follows the flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DetailRaccoonDogController : LayoutController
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

        // スライド
        ClickEvent.SetOnClickEvent(roomGO["SlideClose"], () => 
        { 
            // In any other stage, a tap on the closed slide does nothing.
            if(UserData.nowStageNumber != Const.End_StageNumber) return;
            gameManager.ShowDetail("RaccoonDogQuest");
        } );

        // 編み物
        ClickEvent.SetOnClickEvent(roomGO["Knit"], () => { GetItemKnit(); } );

        ChangeImagesByFlag();
        yield return null;
    }

    void ChangeImagesByFlag()
    {
        if(FlagModel.GetFlag(FlagModel.Key.RaccoonDogQuestClear))
        {
            roomGO["SlideClose"].SetActive(false);
            roomGO["SlideOpen"].SetActive(true);
        }

        if(FlagModel.GetFlag(FlagModel.Key.GetItemKnit)) roomGO["Knit"].SetActive(false);
    }

    /// <summary>
    /// On a full bag only the alert runs. No flag changes, so the knit stays visible and can be
    /// tapped again.
    /// </summary>
    void GetItemKnit()
    {
        // かばんがいっぱいならalert出す
        if(FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }

        // hashに編み物追加
        gameManager.GetItem(Const.ITEM_KNIT, true);
        // Setting this flag before ChangeImagesByFlag is what hides the knit object.
        FlagModel.SetFlag(FlagModel.Key.GetItemKnit, true);
        gameManager.ShowTapText("GetItemKnit");

        ChangeImagesByFlag();
    }
}
