/*
 * Runs a four-column gauge puzzle that stays locked until a button item is placed. Until
 * UseItemButton is set, only Button3 responds, and it takes selected item 19. After that,
 * SetQuestButton gives all four buttons a handler that raises its column from 0 to 3 lit gauges
 * and wraps back to 0. Each tap saves the column to UserData and checks the whole answer, so the
 * quest clears as soon as the columns read 3,1,2,1, with no confirm step. SetImage restores the
 * saved columns on open, and once the quest is cleared any button returns to the PowerPlant view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DetailPowerPlantQuestController : LayoutController
{
	//インスタンス
	GameManager gameManager;

	//回答状況
	private int[] answer = new int[5];
	//回答
	private int[] correctAnswer = new int[5] { 0, 3, 1, 2, 1 };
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

		gameManager.SetArrow(string.Empty);

		//閉じるボタン押した時の処理
		ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => {
			gameManager.HideDetail();
			Sound.PlaySE("pyoko", 1.0f);
		});

		//クエストボタン
		SetQuestButton();

		SetImage();
		ChangeImagesByFlag();

		yield return null;
	}

	//クエストボタン（フラグで変わるためメソッド化）
	private void SetQuestButton()
	{
		// Also called from UseItemButton, so the column handlers are attached without reopening
		// the view.
		if(!FlagModel.GetFlag(FlagModel.Key.UseItemButton))
		{
			ClickEvent.SetOnClickEvent(roomGO["Button3"], () => UseItemButton());
		}
		else
		{
			for (int i = 1; i <= 4; i++)
			{
				var i_Copy = i;
				ClickEvent.SetOnClickEvent(roomGO["Button" + i_Copy], () => OnClickButton(i_Copy), true);

			}
		}

	}

	//フラグに応じて表示を変更
	private void ChangeImagesByFlag()
	{
		if (FlagModel.GetFlag(FlagModel.Key.UseItemButton))
		{
			// Tints the button sprite plain white at full alpha once the button item is placed.
			roomGO["Button3"].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		}
	}

	//アイテム使用：ボタン
	private void UseItemButton()
	{
		//ボタンを持っていない
		if (UserData.selectedItem != 19)
		{

			return;
		}

		gameManager.UseItem(false);
		Sound.PlaySE("mono_in", 1.0f);
		FlagModel.SetFlag(FlagModel.Key.UseItemButton, true);

		ChangeImagesByFlag();

		SetQuestButton();
	}

	//初期化をする
	private void Reset()
	{
		answer = new int[5];
		for (int i = 1; i <= answer.Length - 1; i++)
		{
			UserData.SetPowerPlantQuestAnswer(i, 0);
			for (int j = 1; j <= 3; j++)
			{
				roomGO["Gauge" + i + "_" + j].SetActive(false);
			}
		}
		isEpual = true;
	}

	//Imageの状態をUserDataと合わせる
	private void SetImage()
	{
		for (int i = 1; i <= answer.Length - 1; i++)
		{
			answer[i] = UserData.GetPowerPlantQuestAnswer(i);
			
			//Game Objectの表示
			for (int j = 1; j <= 4; j++)
			{
				// Runs for every column on each outer pass, so by the last pass all four columns
				// reflect the loaded answers; a column at 0 turns nothing on.
				for (int k = 1; k <= answer[j]; k++)
				{
					roomGO["Gauge" + j + "_" + k].SetActive(true);
				}
			}
		}
	}

	private void OnClickButton(int buttonNumber)
	{
		//クリアしてから押しても処理がでないようにチェック入れてる
		//クリアしていたら処理を止めて戻る
		if (FlagModel.GetFlag(FlagModel.Key.PowerPlantQuestClear))
		{
			gameManager.HideDetail();
			gameManager.ShowDetail("PowerPlant");
			return;
		}

		Sound.PlaySE("pyoko", 1.0f);

		// For example, a column at 2 goes to 3 and lights its third gauge, while a column at 3
		// goes to 0 and turns off all three gauges.
		if (answer[buttonNumber] < 3)
		{
			answer[buttonNumber]++;
			roomGO["Gauge" + buttonNumber + "_" + answer[buttonNumber]].SetActive(true);
		}
		else
		{
			answer[buttonNumber] = 0;
			for(int i=1; i <= 3; i++)
			{
				roomGO["Gauge" + buttonNumber + "_" + i].SetActive(false);
			}
		}
		//UserDataの問題に回答を入れておく
		UserData.SetPowerPlantQuestAnswer(buttonNumber, answer[buttonNumber]);

		// Checks after every tap because there is no OK button; the first tap that completes
		// 3,1,2,1 clears the quest.
		AnswerCheck();
	}

	//答え合わせをする
	private void AnswerCheck()
	{
		//回答判定
		//まだクリアしていない
		if (!FlagModel.GetFlag(FlagModel.Key.PowerPlantQuestClear))
		{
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
			Debug.Log("不正解");
			// A wrong state is normal while solving, so the flag is only reset with no message,
			// and the next tap checks again.
			isEpual = true;
			return;
		}
		else
		{
			Debug.Log("正解");

			FlagModel.SetFlag(FlagModel.Key.PowerPlantQuestClear, true);
			gameManager.ShowTapText("QuestClear");
		}
	}

	/// <summary>
	/// Shared by every instance of this class and replaced with ObjectController.ObjectGO on each
	/// activation.
	/// </summary>
	static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
