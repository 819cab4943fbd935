/*
 * Runs a door puzzle close-up. Once a jewel item is placed in its hole, the player presses four
 * numbered buttons six times, and the presses are compared with a stored order. OnClickButton
 * records each press in answer and calls AnswerCheck on the sixth. AnswerCheck then either shows
 * failure and clears the input through Reset, or sets the clear flag. pushCount and answer persist
 * across presses and are only cleared on a wrong answer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DetailCenterDoorQuestController : LayoutController
{
    GameManager gameManager;
    int pushCount;
    /// <summary>
    /// Slots 1 to 6 hold the presses in order; slot 0 is never written and stays 0, matching
    /// correctAnswer[0], so the seven-slot comparison in effect checks only the six presses.
    /// </summary>
    int[] answer = new int[7];
    /// <summary>
    /// Expected press order is 4, 1, 3, 1, 3, 2 in slots 1 to 6.
    /// </summary>
    int[] correctAnswer = { 0, 4, 1, 3, 1, 3, 2 };
    bool isEpual = true;
    //初期化
    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;

        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow(string.Empty);
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => { gameManager.HideDetail(); Sound.PlaySE(Sound.Key.pyoko.ToString(), 1f); }, false);
        ClickEvent.SetOnClickEvent(roomGO["JewelHole"], () => { UseItemJewel(); }, false);

        for (int i = 1; i <= 4; i++)
        {
            // Each lambda captures this per-iteration copy; capturing i directly would make every
            // button report the loop's final value, 5.
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Button" + i], () => { OnClickButton(i_Copy); });

        }

        ChangeImagesByFlag();
        yield return null;
    }

    //現在のFlagによって、表示するImageを変更する。
    private void ChangeImagesByFlag()
    {
        if (FlagModel.GetFlag(FlagModel.Key.UseItemJewel))
        {
            roomGO["JewelHole"].SetActive(false);
            roomGO["Jewel"].SetActive(true);
        }
    }

    private void UseItemJewel()
    {
        //扉の宝石を持っている時
        if (UserData.selectedItem != 15) return;

        gameManager.UseItem(false);
        Sound.PlaySE(Sound.Key.mono_in.ToString(), 1f);
        FlagModel.SetFlag(FlagModel.Key.UseItemJewel, true);
        ChangeImagesByFlag();
    }

    private void Reset()
    {
        for (int i = 1; i <= 6; i++)
        {
            answer[i] = 0;
        }
        pushCount = 0;
        isEpual = true;
    }

    private void OnClickButton(int buttonNumber)
    {
        if (FlagModel.GetFlag(FlagModel.Key.UseItemJewel) == false) return;

        if (FlagModel.GetFlag(FlagModel.Key.CenterDoorQuestClear))
        {
            gameManager.HideDetail();
            return;
        }
        // Incrementing before storing puts the first press in slot 1; after a clear pushCount
        // stays at 6, but the clear-flag check above stops further presses.
        pushCount ++;
        Sound.PlaySE(Sound.Key.pyoko.ToString(), 1f);
        answer[pushCount] = buttonNumber;
        if (pushCount == 6) AnswerCheck();
    }

    private void AnswerCheck()
    {
        isEpual = true;
        for (int i = 0; i <= answer.Length - 1; i++)
        {
            //正解を配列に入れておき、答えのflagと比較
            if (!correctAnswer[i].Equals(answer[i]))
            {
                isEpual = false;
                break;
            }
        }

        //クイズ失敗の時
        if (!isEpual)
        {
            gameManager.ShowTapText("QuestFailure");
            Reset();
        }
        //クイズ成功の時
        else
        {
            gameManager.ShowTapText("CenterDoorQuestClear");
            FlagModel.SetFlag(FlagModel.Key.CenterDoorQuestClear, true);
        }
    }

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
