/*
 * Runs a twelve-panel on/off puzzle in close-up view. SetImage reloads each panel's state from
 * UserData and picks its sprite. Each panel click flips that state, saves it back to UserData and
 * calls AnswerCheck. AnswerCheck sets the clear flag and shows the clear text when every panel
 * matches correctAnswer. Because states are saved on each click, a partly solved pattern survives
 * leaving and reopening the close-up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DetailStatueQuestController : LayoutController
{
    private GameManager gameManager;
    /// <summary>
    /// Index i holds panel i for 1 to 12; index 0 is never set and stays false, matching
    /// correctAnswer[0].
    /// </summary>
    private bool[] answer = new bool[13];
    /// <summary>
    /// Panels 2, 4, 5, 7, 10 and 11 must be on (Panel1 sprite) and all others off.
    /// </summary>
    private bool[] correctAnswer = { false, false, true, false, true, true, false, true, false, false, true, true, false };
    private bool isEpual = true;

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

        for (int i = 1; i <= 12; i ++)
        {
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Panel" + i_Copy], () => { OnClickButton(i_Copy); });
        }

        SetImage();
        ChangeImagesByFlag();
        yield return null;
    }

    //現在のFlagによって、表示するImageを変更する。
    private void ChangeImagesByFlag()
    {
    }

    //UserDataからデータ取得し、Imageに代入する
    private void SetImage()
    {
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            answer[i] = UserData.GetStatueQuestAnswer(i);
            if (answer[i] == false)
            {
                roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailStatueQuest_Panel2");
            }
            else
            {
                roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailStatueQuest_Panel1");
            }
        }
        isEpual = true;
    }

    private void OnClickButton(int buttonNumber)
    {
        // Once cleared, any panel click just closes the close-up instead of changing the pattern.
        if (FlagModel.GetFlag(FlagModel.Key.StatueQuestClear))
        {
            gameManager.HideDetail();
            return;
        }
        Sound.PlaySE(Sound.Key.pyoko.ToString(),1f);
        if (answer[buttonNumber] == false)
        {
            answer[buttonNumber] = true;
            roomGO["Panel" + buttonNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailStatueQuest_Panel1");
        }
        else
        {
            answer[buttonNumber] = false;
            roomGO["Panel" + buttonNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailStatueQuest_Panel2");
        }
        UserData.SetStatueQuestAnswer(buttonNumber, answer[buttonNumber]);
        AnswerCheck();
    }

    /// <summary>
    /// Compares all 13 slots and stops at the first mismatch; outside stage 4 it returns before
    /// comparing, so toggles made there are saved but never judged.
    /// </summary>
    private void AnswerCheck()
    {
        //StageではなくRoom4
        if (UserData.nowStageNumber != 4) return;

        for (int i = 0; i <= answer.Length - 1; i ++)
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
            // Resetting right after a mismatch lets the next click's check start from true again.
            isEpual = true;
        }
        //クイズ成功の時
        else
        {
            FlagModel.SetFlag(FlagModel.Key.StatueQuestClear, true);
            gameManager.ShowTapText("QuestClear");
            ChangeImagesByFlag();
        }
    }

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
