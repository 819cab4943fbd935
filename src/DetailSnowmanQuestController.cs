/*
 * Runs a three-panel puzzle in which each panel cycles through the values 1 to 6. Each value is
 * saved per panel in UserData and drawn from atlasSprite2. On activation SetImage restores the
 * saved values, and the OK button compares them with correctAnswer. A mismatch shows the failure
 * text and Reset puts every panel back to 1. A match sets SnowmanQuestClear; after that, panel
 * taps are ignored and OK only closes the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailSnowmanQuestController : LayoutController
{
	// 答えを保存
	private int[] answer = new int[] { 0, 1, 1, 1 };
	/// <summary>
	/// Index 0 is padding: it stays 0 in both arrays, so the check loop always passes it. Only
	/// indices 1 to 3 map to panels, so the panel values 2, 4, 3 clear the quest.
	/// </summary>
	private int[] correctAnswer = new int[] { 0, 2, 4, 3 };
	private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
	private GameManager gameManager;

	// 入力が正解と一致していればtrue
	private bool isEpual = true;

	public override IEnumerator OnActiveLayout()
	{
		UserData.isDetail = true;
		ObjectController.GetAllGameObject(this.gameObject);
		roomGO = ObjectController.ObjectGO;
		ObjectController.HideDictionary();

		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

		// 矢印
		gameManager.SetArrow("");

		// 戻るボタン
		ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () =>
		{
			gameManager.HideDetail();
			Sound.PlaySE("pyoko");

		});

		// 1~3のパネル
		for(int i = 1; i <= 3; i++)
		{
			// A for-loop variable is shared by every closure, so without this copy all three
			// handlers would read the final value 4 and index past Panel3.
			var i_Copy = i;
			ClickEvent.SetOnClickEvent(roomGO["Panel" + i_Copy], () =>
			{
				OnClickPanel(i_Copy);

			}, true);
		}

		// OKボタン
		ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () =>
		{
			if (!FlagModel.GetFlag(FlagModel.Key.SnowmanQuestClear))
			{
				AnswerCheck();
			}
			else
			{
				gameManager.HideDetail();
				Sound.PlaySE("pyoko");
			}
		});

		SetImage();
		ChangeImagesByFlag();

		yield return null;
	}

	// フラグで画像を変更する
	private void ChangeImagesByFlag()
	{

	}

	// 不正解の時のやり直し
	private void Reset()
	{
		answer = new int[] { 0, 1, 1, 1 };

		// Starts at 1 to skip the padding slot. It also writes 1 back to the saved answers, so
		// reopening the view shows the reset state.
		for (int i = 1; i <= answer.Length - 1; i++)
		{
			UserData.SetSnowmanQuestAnswer(i, 1);
			roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailSnowmanQuest_Panel" + answer[i]);
		}

		isEpual = true;
	}


	/// <summary>
	/// 条件で画像を変える
	/// </summary>
	private void SetImage()
	{
		for (int i = 1; i <= answer.Length - 1; i++)
		{
			// A saved 0 is rewritten as 1 before use, so the panel gets a valid sprite and the
			// cycle in OnClickPanel starts inside 1 to 6.
			if(UserData.GetSnowmanQuestAnswer(i) == 0)
			{
				UserData.SetSnowmanQuestAnswer(i, 1);
			}
			answer[i] = UserData.GetSnowmanQuestAnswer(i);
			roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailSnowmanQuest_Panel" + answer[i]);
		}
	}

	/// <summary>
	/// パネルクリック時に画像を変更
	/// </summary>
	/// <param name="panelNumber"></param>
	private void OnClickPanel(int panelNumber)
	{
		if (FlagModel.GetFlag(FlagModel.Key.SnowmanQuestClear)) return;

		Sound.PlaySE("pyoko");

		// Wraps around: 5 becomes 6, and 6 becomes 1.
		if (answer[panelNumber] < 6)
		{
			answer[panelNumber]++;
		}
		else
		{
			answer[panelNumber] = 1;
		}

		UserData.SetSnowmanQuestAnswer(panelNumber, answer[panelNumber]);
		roomGO["Panel" + panelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite2.GetSprite("DetailSnowmanQuest_Panel" + answer[panelNumber]);
	}

	/// <summary>
	/// 不正解ならReset
	/// </summary>
	private void AnswerCheck()
	{
		if (FlagModel.GetFlag(FlagModel.Key.SnowmanQuestClear)) return;

		for (int i = 0; i <= answer.Length - 1; i++)
		{
			// The first mismatching slot clears isEpual and stops the scan.
			if (!correctAnswer[i].Equals(answer[i]))
			{
				isEpual = false;
				break;
			}
		}
		AnswerJudge();
	}

	/// <summary>
	/// isEqualによって正解、不正解の判定
	/// </summary>
	private void AnswerJudge()
	{
		if(!isEpual)
		{
			Debug.Log("不正解");
			// isEpual is restored here, so the next OK press starts from a match again.
			isEpual = true;
			gameManager.ShowTapText("QuestFailure");
			Reset();
		}
		else
		{
			Debug.Log("正解");
			FlagModel.SetFlag(FlagModel.Key.SnowmanQuestClear, true);
			gameManager.ShowTapText("QuestClear");
		}
	}
}
