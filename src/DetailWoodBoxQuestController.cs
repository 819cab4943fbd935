/*
 * Runs a four-panel dial puzzle in close-up view; each panel cycles through faces 1 to 5, and its
 * sprite name ends in the current value. SetImage loads saved values from UserData. OnClickPanel
 * advances one panel, saves it and shows the new sprite, then calls AnswerCheck. AnswerCheck
 * compares against correctAnswer and hands the result to AnswerJudge, which sets the clear flag on
 * a match. Progress is saved on each click, so the dials keep their positions between visits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DetailWoodBoxQuestController : LayoutController
{
    private GameManager gameManager;
    private int[] answer = new int[] { 0, 1, 1, 1, 1 };
    /// <summary>
    /// Target faces for panels 1 to 4 are 3, 2, 5, 3; slot 0 is 0 in both arrays so it always
    /// matches. From the starting 1s, panel 1 needs two taps and panel 3 needs four.
    /// </summary>
    private int[] correctAnswer = { 0, 3, 2, 5, 3 };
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

        for (int i = 1; i <= 4; i ++)
        {
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Panel" + i_Copy], () => { OnClickPanel(i_Copy); });
        }
        
        SetImage();
        ChangeImagesByFlag();
        yield return null;
    }

    //現在のFlagによって、表示するImageを変更する。
    private void ChangeImagesByFlag()
    {
    }

    private void Reset()
    {
        answer = new int[] { 0, 1, 1, 1, 1 };
        for (int i = 1; i <= answer.Length - 1; i ++)
        {
            UserData.SetWoodBoxQuestAnswer(i, 1);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailWoodBoxQuest_Panel" + answer[i]);
        }
        isEpual = true;
    }

    //UserDataからデータ取得し、Imageに代入する
    private void SetImage()
    {
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            // A stored 0 is treated as unset and replaced with 1, so a first visit starts every
            // dial on face 1 and never requests a Panel0 sprite.
            if (UserData.GetWoodBoxQuestAnswer(i) == 0)
            {
                UserData.SetWoodBoxQuestAnswer(i, 1);
            }
            answer[i] = UserData.GetWoodBoxQuestAnswer(i);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailWoodBoxQuest_Panel" + answer[i]);
        }
    }

    private void OnClickPanel(int panelNumber)
    {
        // Unlike the other puzzle close-ups, clicks after the clear do nothing rather than closing
        // the view.
        if (FlagModel.GetFlag(FlagModel.Key.WoodBoxQuestClear)) return;
        Sound.PlaySE(Sound.Key.pyoko.ToString(), 1f);
        // Values wrap 1, 2, 3, 4, 5, then back to 1, so tapping a dial showing 5 returns it to 1.
        if (answer[panelNumber] < 5)
        {
            answer[panelNumber] ++;
        }
        else
        {
            answer[panelNumber] = 1;
        }
        UserData.SetWoodBoxQuestAnswer(panelNumber, answer[panelNumber]);
        roomGO["Panel" +  panelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailWoodBoxQuest_Panel" + answer[panelNumber]);
        AnswerCheck();
    }

    private void AnswerCheck()
    {
        if (FlagModel.GetFlag(FlagModel.Key.WoodBoxQuestClear)) return;
        for (int i = 0; i <= answer.Length - 1; i ++)
        {
            //正解を配列に入れておき、答えのflagと比較
            if (!correctAnswer[i].Equals(answer[i]))
            {
                isEpual = false;
                break;
            }
        }
        AnswerJudge();
    }
    
    private void AnswerJudge()
    {
        if (!isEpual)
        {
            Debug.Log("不正解");
            isEpual = true;
        }
        else
        {
            Debug.Log("正解");
            FlagModel.SetFlag(FlagModel.Key.WoodBoxQuestClear, true);
            gameManager.ShowTapText("QuestClear");
        }
    }

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
