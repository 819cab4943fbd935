/*
 * Runs a four-panel puzzle in which each tap moves a panel from 0 up to 9. Each value is saved in
 * UserData and restored by SetImage when the view opens. The OK button compares the panels with
 * the answer. A miss shows the failure text and returns every panel to 0. A match sets the clear
 * flag, shows the clear text and passes Const.ITEM_REMOVAL to gameManager.LostItem. The check does
 * not look at the stage. After clearing, panels ignore taps and OK closes the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DetailSlideQuestController : LayoutController
{
    private GameManager gameManager;
    /// <summary>
    /// Indexes 1 to 4 belong to the panels. Index 0 is unused and stays 0, which matches
    /// correctAnswer[0].
    /// </summary>
    private int[] answer = new int[5];
    private int[] correctAnswer = { 0, 1, 2, 0, 6 };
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

        for (int i = 1; i <= 4; i++)
        {
            // A per-iteration copy is needed because a for-loop variable is shared by every
            // closure. Without it, every panel would call OnClickPanel(5).
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Panel" + i_Copy], () =>
            {
                OnClickPanel(i_Copy);
            }, true);
        }

        // 決定ボタン
        ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () =>
        {
            if(!FlagModel.GetFlag(FlagModel.Key.SlideQuestClear))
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
        // Replacing the array zeroes every slot, and the loop then saves 0 and shows the 0 sprite
        // for each panel.
        answer = new int[5];
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            UserData.SetSlideQuestAnswer(i, 0);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite4.GetSprite("DetailSlideQuest_Panel" + answer[i]);
        }
        isEpual = true;
    }

    void SetImage()
    {
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            answer[i] = UserData.GetSlideQuestAnswer(i);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite4.GetSprite("DetailSlideQuest_Panel" + answer[i]);
        }
    }

    void OnClickPanel(int panelNumber)
    {
        if(FlagModel.GetFlag(FlagModel.Key.SlideQuestClear)) return;

        Sound.PlaySE("pyoko", 1.0f);

        // The value wraps from 9 to 0. Example: from 0, panel 4 needs six taps to reach the 6 that
        // correctAnswer[4] expects.
        if(answer[panelNumber] < 9)
        {
            answer[panelNumber]++;
        }
        else
        {
            answer[panelNumber] = 0;
        }

        UserData.SetSlideQuestAnswer(panelNumber, answer[panelNumber]);
        roomGO["Panel" + panelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite4.GetSprite("DetailSlideQuest_Panel" + answer[panelNumber]);
    }

    void AnswerCheck()
    {
        if(FlagModel.GetFlag(FlagModel.Key.SlideQuestClear)) return;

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
            // Set back here so the next OK press starts from a match.
            isEpual = true;
            gameManager.ShowTapText("QuestFailure");
            Reset();
        }else
        {
            Debug.Log("正解");
            FlagModel.SetFlag(FlagModel.Key.SlideQuestClear, true);
            gameManager.ShowTapText("QuestClear");
            gameManager.LostItem(Const.ITEM_REMOVAL);
        }
    }
}
