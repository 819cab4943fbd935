/*
 * Runs a panel-swapping puzzle. Four panels show sprites picked by the answer array; the first
 * click on a panel selects and enlarges it, and the second click swaps its value with the other
 * panel's and redraws both. After every click AnswerCheck compares answer with correctAnswer, and
 * AnswerJudge sets MagnetQuestClear on a full match. Once the puzzle is cleared, any panel click
 * opens the Refrigerator detail instead.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DetailMagnetQuestController : LayoutController
{
	private GameManager gameManager;

	/// <summary>
	/// Index 0 has no panel and stays 0; indices 1 to 4 are the values shown on Panel1 to Panel4.
	/// </summary>
	private int[] answer = {0,2,4,3,1};
	/// <summary>
	/// 0 means no panel is selected; panel numbers start at 1.
	/// </summary>
	private int selectPanelNumber = 0;
	private int selectPanelAnswer = 0;
	private int[] correctAnswer = {0,1,3,2,4};
	/// <summary>
	/// Cleared by AnswerCheck on the first mismatch and reset to true by AnswerJudge, so each check
	/// starts with it true.
	/// </summary>
	private bool isEpual = true;

    public DetailMagnetQuestController()
    {
        
    }

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
		UserData.isDetail = true;

        //オブジェクト取得
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
		ObjectController.HideDictionary();

		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameManager.SetArrow(string.Empty);

		//xボタン
		ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => { 
			gameManager.HideDetail();
			Sound.PlaySE("pyoko", 1f);
		});

		//パネルをクリック
		for(int i = 1; i <= 4; i ++)
		{
			// Copied so each lambda keeps its own panel number instead of the loop variable shared
			// by all iterations.
			int i_Copy = i;
			ClickEvent.SetOnClickEvent(roomGO["Panel"+i], () =>{ 
				OnClickPanel(i_Copy);
			}, true);
		}

		SetImage();
		ChangeImagesByFlag();
        yield return null;
    }

	//フラグに応じて画像を変更する
	private void ChangeImagesByFlag()
	{	
	}

	//初期の並び順で画像をセットする
	private void SetImage()
	{
		// Resets the order each time the view opens, so an unfinished arrangement is not kept.
		answer = new int[] {0,2,4,3,1};
		for(int i = 1; i <= answer.Length - 1; i++)
			roomGO["Panel"+i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite3.GetSprite("DetailMagnetQuest_Panel"+answer[i]);

	}

	//パネルをクリックしたときの処理
	private void OnClickPanel(int panelNumber)
	{
		Sound.PlaySE("pyoko", 1f);
		//すでにクリア済みの場合、冷蔵庫の詳細画面を開く
		if(FlagModel.GetFlag(FlagModel.Key.MagnetQuestClear))
		{
			gameManager.HideDetail();
			gameManager.ShowDetail("Refrigerator");
			return;
		}

		if(selectPanelNumber == 0)
		{
			selectPanelNumber = panelNumber;
			selectPanelAnswer = answer[panelNumber];
			// Scale 140 marks the selection; the swap restores 120.
			roomGO["Panel"+panelNumber].transform.localScale = new Vector3(140, 140, -5);
		}else
		{
			// Example: starting from {0,2,4,3,1}, clicking Panel1 then Panel4 gives {0,1,4,3,2};
			// clicking the same panel twice leaves the values unchanged.
			answer[selectPanelNumber] = answer[panelNumber];
			answer[panelNumber] = selectPanelAnswer;
			roomGO["Panel"+selectPanelNumber].transform.localScale = new Vector3(120, 120, -5);
			roomGO["Panel"+selectPanelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite3.GetSprite("DetailMagnetQuest_Panel"+answer[selectPanelNumber]);
			roomGO["Panel"+panelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite3.GetSprite("DetailMagnetQuest_Panel"+answer[panelNumber]);
			selectPanelNumber = 0;
			selectPanelAnswer = 0;
		}

		AnswerCheck();
	}

	//並び順の答えが一致しているかを確認する
	private void AnswerCheck()
	{
		if(FlagModel.GetFlag(FlagModel.Key.MagnetQuestClear))
			return;

		for(int i = 0; i <= answer.Length - 1; i++)
			if( !correctAnswer[i].Equals(answer[i]))
			{
				isEpual = false;
				break;
			}
		
		AnswerJudge();
	}

	//正解だった場合、クリアフラグを立てる
	private void AnswerJudge()
	{
		if(!isEpual)
		{
			isEpual = true;
			return;
		}

		FlagModel.SetFlag(FlagModel.Key.MagnetQuestClear, true);
		gameManager.ShowTapText("QuestClear");
	}
}
