/*
 * Runs a three-digit dial puzzle. Each tap on Panel1 to Panel3 moves that panel's digit from 0 up
 * to 9, shows the matching sprite and saves the digit in UserData, so SetImage can restore it when
 * the view reopens. In the end stage, the OK button compares the digits with the answer. A miss
 * shows the failure text and sets every panel back to 0; a match sets the clear flag. After
 * clearing, panels ignore taps and OK closes this view and opens the raccoon dog detail instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DetailRaccoonDogQuestController : LayoutController
{
    private GameManager gameManager;
    /// <summary>
    /// Indexes 1 to 3 belong to the panels. Index 0 is unused and stays 0, which matches
    /// correctAnswer[0].
    /// </summary>
    private int[] answer = new int[4];
    private int[] correctAnswer = { 0, 7, 4, 3 };
    /// <summary>
    /// Only AnswerCheck sets this false, and AnswerJudge sets it back to true on a miss so the next
    /// check starts from a match.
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

        for (int i = 1; i <= 3; i++)
        {
            // A per-iteration copy is needed because a for-loop variable is shared by every
            // closure. Without it, every panel would call OnClickPanel(4).
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Panel" + i_Copy], () =>
            {
                OnClickPanel(i_Copy);
            }, true);
        }

        // 決定ボタン
        ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () =>
        {
            if(!FlagModel.GetFlag(FlagModel.Key.RaccoonDogQuestClear))
            {
                AnswerCheck();
            }
            else
            {
                gameManager.HideDetail();
                gameManager.ShowDetail("RaccoonDog");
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
        // A new array is all zeros, so the loop below saves 0 for each panel and shows the Panel0
        // sprite.
        answer = new int[4];
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            UserData.SetRaccoonDogQuestAnswer(i, 0);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailPadlockQuest_Panel" + answer[i]);
        }
        isEpual = true;
    }

    void SetImage()
    {
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            answer[i] = UserData.GetRaccoonDogQuestAnswer(i);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailPadlockQuest_Panel" + answer[i]);
        }
    }

    void OnClickPanel(int panelNumber)
    {
        if(FlagModel.GetFlag(FlagModel.Key.RaccoonDogQuestClear)) return;

        Sound.PlaySE("pyoko", 1.0f);

        // The digit wraps from 9 to 0, so ten taps bring a panel back to where it started.
        if(answer[panelNumber] < 9)
        {
            answer[panelNumber]++;
        }
        else
        {
            answer[panelNumber] = 0;
        }

        UserData.SetRaccoonDogQuestAnswer(panelNumber, answer[panelNumber]);
        roomGO["Panel" + panelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailPadlockQuest_Panel" + answer[panelNumber]);
    }

    void AnswerCheck()
    {
        // Outside the end stage, OK does nothing, not even the failure text.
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
            isEpual = true;
            gameManager.ShowTapText("QuestFailure");
            Reset();
        }else
        {
            Debug.Log("正解");
            FlagModel.SetFlag(FlagModel.Key.RaccoonDogQuestClear, true);
            gameManager.ShowTapText("QuestClear");
        }
    }
}
