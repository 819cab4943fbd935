/*
 * Runs a five-panel puzzle in which each tap moves a panel through the values 1 to 7. Each value
 * is saved in UserData per panel and restored by SetImage, which treats a stored 0 as 1. In the
 * end stage, the OK button compares the panels with the answer. A miss shows the failure text and
 * sets every panel back to 1; a match sets the clear flag. Once the quest is cleared, panels
 * ignore taps and OK only closes the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DetailShelfQuestController : LayoutController
{
    private GameManager gameManager;
    /// <summary>
    /// Index 0 is unused and stays 0, which matches correctAnswer[0]. Panels 1 to 5 start at 1
    /// because 0 is not one of their values.
    /// </summary>
    private int[] answer = { 0, 1, 1, 1, 1, 1 };
    private int[] correctAnswer = { 0, 6, 1, 4, 7, 1 };
    /// <summary>
    /// AnswerCheck sets this false on a mismatch. Only Reset sets it back to true, and the failure
    /// path always calls Reset.
    /// </summary>
    private bool isEpual = true;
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

        for (int i = 1; i <= 5; i++)
        {
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Panel" + i_Copy], () =>
            {
                OnClickPanel(i_Copy);
            }, true);
        }

        // 決定ボタン
        ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () =>
        {
            if(!FlagModel.GetFlag(FlagModel.Key.ShelfQuestClear))
            {
                AnswerCheck();
            }
            else
            {
                gameManager.HideDetail();
                Sound.PlaySE("pyoko", 1.0f);
            }
        }  );

        SetImage();
        ChangeImagesByFlag();
        yield return null;
    }

    void ChangeImagesByFlag()
    {

    }

    void Reset()
    {
        answer = new int[6] { 0, 1, 1, 1, 1, 1 };
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            UserData.SetShelfQuestAnswer(i, 1);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite4.GetSprite("DetailShelfQuest_Panel" + answer[i]);
        }
        isEpual = true;
    }

    void SetImage()
    {
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            // A stored 0 is not a panel value here, so it is replaced by 1 and written back before
            // use. That keeps the panel sprite and the save in agreement.
            if(UserData.GetShelfQuestAnswer(i) == 0)
            {
                UserData.SetShelfQuestAnswer(i, 1);
            }

            answer[i] = UserData.GetShelfQuestAnswer(i);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite4.GetSprite("DetailShelfQuest_Panel" + answer[i]);
        }
    }

    void OnClickPanel(int panelNumber)
    {
        if(FlagModel.GetFlag(FlagModel.Key.ShelfQuestClear)) return;

        Sound.PlaySE("pyoko", 1.0f);

        // Example: a panel showing 7 goes to 1 on the next tap, so seven taps bring any panel back
        // to its start.
        if(answer[panelNumber] < 7)
        {
            answer[panelNumber]++;
        }
        else
        {
            answer[panelNumber] = 1;
        }

        UserData.SetShelfQuestAnswer(panelNumber, answer[panelNumber]);
        roomGO["Panel" + panelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite4.GetSprite("DetailShelfQuest_Panel" + answer[panelNumber]);
    }

    void AnswerCheck()
    {
        // Outside the end stage, OK gives no feedback at all.
        if(UserData.nowStageNumber != Const.End_StageNumber) return;

        for (int i = 0; i <= answer.Length - 1; i++)
        {
            if(!correctAnswer[i].Equals(answer[i]))
            {
                isEpual = false;
                break;
            }
        }

        AnswerJudge();
    }

    void AnswerJudge()
    {
        if(!isEpual)
        {
            Debug.Log("不正解");
            gameManager.ShowTapText("QuestFailure");
            Reset();
        }else
        {
            Debug.Log("正解");
            FlagModel.SetFlag(FlagModel.Key.ShelfQuestClear, true);
            gameManager.ShowTapText("QuestClear");
        }
    }
}
