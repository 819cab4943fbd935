/*
 * Runs a four-panel number lock shown as a detail view. Each panel tap steps its digit from 0 to 9
 * and back to 0, and the digits are saved through UserData so they survive reopening. OK compares
 * the digits with correctAnswer. A wrong guess clears every digit; a right one sets
 * PadlockQuestClear, after which panel taps are ignored and OK only closes the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailPadlockQuestController : LayoutController
{
    GameManager gameManager;

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>
    /// Index 0 is never set by a panel, so it stays 0 and must match the leading 0 of
    /// correctAnswer. Panels use indices 1 to 4.
    /// </summary>
    private int[] answer = new int[5];
    private int[] correctAnswer = {0,3,2,3,1};
    /// <summary>
    /// Stays true between checks. AnswerCheck clears it on the first mismatch, and AnswerJudge sets
    /// it back after a wrong guess.
    /// </summary>
    bool isEpual = true;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        // シーン上のゲームオブジェクトを　OBJECT_GO　に取得
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        gameManager.SetArrow(string.Empty);
        
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => { gameManager.HideDetail(); Sound.PlaySE("pyoko"); });
        for(int i = 1;i <= 4;i++){
            // Copies the loop variable so each handler keeps its own panel number. Capturing i
            // directly would give every handler the value 5 left after the loop ends.
            var i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Panel" + i_Copy], () => { OnClickPanel(i_Copy); },true);
        }
        ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () => { if(!FlagModel.GetFlag(FlagModel.Key.PadlockQuestClear)) AnswerCheck(); else { gameManager.HideDetail(); Sound.PlaySE("pyoko"); } });

        // 数字を読み込んで表示
        SetImage();
  
        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag()
    {
    }

    void Reset(){
        // A fresh array puts every digit back to 0, so the loop below saves 0 and shows the Panel0
        // sprite for panels 1 to 4.
        answer = new int[5];
        for(int i = 1;i <= answer.Length-1;i++){
            UserData.SetPadlockQuestAnswer(i,0);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailPadlockQuest_Panel" + answer[i]);
        }
        isEpual = true;
    }

    /// <summary>
    /// Restores the saved digits for panels 1 to 4 and shows their sprites. roomGO must already be
    /// filled.
    /// </summary>
    void SetImage(){
        for(int i = 1;i <= answer.Length-1;i++){
            answer[i] = UserData.GetPadlockQuestAnswer(i);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailPadlockQuest_Panel" + answer[i]);
        }
    }

    void OnClickPanel(int panelNumber) {
        if(FlagModel.GetFlag(FlagModel.Key.PadlockQuestClear)) return;
        
        Sound.PlaySE("pyoko");

        // Example: a panel showing 9 wraps to 0 on the next tap.
        if(answer[panelNumber] < 9) answer[panelNumber]++;
        else answer[panelNumber] = 0;
            
        UserData.SetPadlockQuestAnswer(panelNumber,answer[panelNumber]);
        roomGO["Panel" + panelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailPadlockQuest_Panel" + answer[panelNumber]);
    }

    void AnswerCheck(){
        if(FlagModel.GetFlag(FlagModel.Key.PadlockQuestClear)) return;
        for (int i = 0; i <= answer.Length-1; i++) {
            if(!correctAnswer[i].Equals(answer[i])) {
                isEpual = false;
                break;
            }
        }
        AnswerJudge();
    }

    void AnswerJudge(){
        if(!isEpual){
            // 答えが間違ってる
            Debug.Log("不正解");
            isEpual = true;
            gameManager.ShowTapText("QuestFailure");
            Reset();

        }else{
            //クリア
            Debug.Log("正解");
            FlagModel.SetFlag(FlagModel.Key.PadlockQuestClear,true);
            gameManager.ShowTapText("QuestClear");
        }
    }

}
