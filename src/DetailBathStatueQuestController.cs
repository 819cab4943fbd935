/*
 * Runs a four-panel puzzle in a detail view. Each panel steps through images 1 to 6 when tapped,
 * and the values are saved in UserData so they survive closing the view. OnActiveLayout wires the
 * close, panel and OK handlers, then SetImage loads the saved values into the answer array and the
 * sprites. OK compares the panels with a fixed answer: a wrong answer shows a failure line and
 * Reset puts every panel back to 1, and a right one sets BathStatueQuestClear. After that, panel
 * taps do nothing and OK only closes the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DetailBathStatueQuestController : LayoutController
{
    //インスタンス
    GameManager gameManager;

    //回答
    private int[] answer = new int[5] { 0, 1, 1, 1, 1 };
    //正解
    private int[] correctAnswer = new int[5] { 0, 2, 1, 6, 4 };
    //正解フラグ
    private bool isEpual = true;

    //中身
    public override IEnumerator OnActiveLayout()
    {

        UserData.isDetail = true;

        //オブジェクト情報の取得
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        //リファレンスをキャッシュしておく
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        //矢印
        gameManager.SetArrow(string.Empty);

        //閉じるボタン押した時の処理
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => {
            gameManager.HideDetail();
            Sound.PlaySE("pyoko", 1.0f);
        });

        // Copying the loop variable gives each closure its own panel number; capturing i directly
        // would make every handler see 5 after the loop ends.
        for (int i = 1; i <= 4; i++)
        {
            var i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Panel" + i], () => OnClickPanel(i_Copy), true);
        }

        //OK押した時の処理
        ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () => {
            if (!FlagModel.GetFlag(FlagModel.Key.BathStatueQuestClear))
            {
                AnswerCheck();
            }
            else
            {
                //クリアしてたら押したら消す
                gameManager.HideDetail();
                Sound.PlaySE("pyoko", 1.0f);
            }
        });

        SetImage();
        ChangeImagesByFlag();

        yield return null;
    }

    //フラグに応じて表示を変更
    private void ChangeImagesByFlag()
    {
    }

    //初期化をする
    private void Reset()
    {
        answer = new int[5] { 0, 1, 1, 1, 1 };
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            UserData.SetBathStatueQuestAnswer(i, 1);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite3.GetSprite("DetailBathStatueQuest_Panel" + answer[i]);
        }


        isEpual = true;
    }

    //Imageの状態をUserDataと合わせる
    private void SetImage()
    {
        for (int i = 1; i <= answer.Length - 1; i++)
        {
            // A stored 0 (nothing saved yet) is written back as 1, so image 1 is the starting
            // state.
            if (UserData.GetBathStatueQuestAnswer(i) == 0)
            {
                UserData.SetBathStatueQuestAnswer(i, 1);
            }
            answer[i] = UserData.GetBathStatueQuestAnswer(i);
            roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite3.GetSprite("DetailBathStatueQuest_Panel" + answer[i]);
        }
    }

    private void OnClickPanel(int panelNumber)
    {
        //クリアしてたら処理止める
        if (FlagModel.GetFlag(FlagModel.Key.BathStatueQuestClear)) { return; }

        Sound.PlaySE("pyoko", 1.0f);
        // Values wrap from 6 to 1: a panel showing 6 goes to 1 on the next tap, and one showing 3
        // goes to 4.
        if (answer[panelNumber] < 6)
        {
            answer[panelNumber]++;
        }
        else
        {
            answer[panelNumber] = 1;
        }
        // Saving on every tap keeps the stored value in step with the sprite, which SetImage
        // relies on when the view reopens.
        UserData.SetBathStatueQuestAnswer(panelNumber, answer[panelNumber]);
        roomGO["Panel" + panelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite3.GetSprite("DetailBathStatueQuest_Panel" + answer[panelNumber]);
    }

    //答え合わせをする
    private void AnswerCheck()
    {
        //回答判定
        //まだクリアしていない
        if (!FlagModel.GetFlag(FlagModel.Key.BathStatueQuestClear))
        {
            // Compares all five slots; for panels 2,1,6,3 the mismatch at index 4 sets the flag
            // false and stops the loop.
            for (int i = 0; i <= answer.Length - 1; i++)
            {
                if (!correctAnswer[i].Equals(answer[i]))
                {
                    isEpual = false;
                    break;
                }
            }

            AnswerJudge();
        }
    }

    private void AnswerJudge()
    {
        if (!isEpual)
        {
            // 不正解だったらセリフ出して初期化
            gameManager.ShowTapText("QuestFailure");
            Reset();
            return;
        }
        else
        {
            FlagModel.SetFlag(FlagModel.Key.BathStatueQuestClear, true);

            //正解ならセリフだけ出す
            gameManager.ShowTapText("QuestClear");
        }
    }

    /// <summary>
    /// Shared by every instance of this class and replaced with ObjectController.ObjectGO each time
    /// the layout activates.
    /// </summary>
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
