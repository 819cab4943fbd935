/*
 * Runs a four-panel digit puzzle in which panels 1 to 4 each cycle through 0 to 9. The values are
 * saved with UserData.SetTransceiverQuestAnswer and drawn from atlasSprite4. OK checks the entries
 * only on the end stage. A mismatch shows the failure text and zeroes every panel. A match sets
 * TransceiverQuestClear, which locks the panels, makes OK close the view, and makes Room11 show
 * its epilogue text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailTransceiverQuestController : LayoutController
{
	// 答えを保存
	private int[] answer = new int[5];
	/// <summary>
	/// Index 0 is padding and is never changed by a panel tap. The panel values 5, 7, 5, 0 match,
	/// and because 0 is also the start value, the fourth panel is already correct after a reset.
	/// </summary>
	private int[] correctAnswer = new int[5] { 0, 5, 7, 5, 0 };
	private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
	GameManager gameManager;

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

		// 1~4のパネル
		for (int i = 1; i <= 4; i++)
		{
			var i_Copy = i;
			ClickEvent.SetOnClickEvent(roomGO["Panel" + i_Copy], () =>
			{
				OnClickPanel(i_Copy);

			}, true);
		}

		// OKボタン
		ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () =>
		{
			if (!FlagModel.GetFlag(FlagModel.Key.TransceiverQuestClear))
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

	private void ChangeImagesByFlag()
	{

	}

	private void Reset()
	{
		// The new array is all zeros, so the loop both saves and draws 0 for every panel.
		answer = new int[5];

		for (int i = 1; i <= answer.Length - 1; i++)
		{
			UserData.SetTransceiverQuestAnswer(i, 0);
			roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite4.GetSprite("DetailTransceiverQuest_Panel" + answer[i]);
		}

		isEpual = true;
	}


	/// <summary>
	/// 条件で画像を変える
	/// </summary>
	private void SetImage()
	{
		// No 0-to-1 remap here, because 0 is a valid digit.
		for (int i = 1; i <= answer.Length - 1; i++)
		{
			answer[i] = UserData.GetTransceiverQuestAnswer(i);
			roomGO["Panel" + i].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite4.GetSprite("DetailTransceiverQuest_Panel" + answer[i]);
		}
	}

	/// <summary>
	/// パネルクリック時に画像を変更
	/// </summary>
	/// <param name="panelNumber"></param>
	private void OnClickPanel(int panelNumber)
	{
		if (FlagModel.GetFlag(FlagModel.Key.TransceiverQuestClear)) return;

		Sound.PlaySE("pyoko");

		// 8 becomes 9, and 9 wraps to 0.
		if (answer[panelNumber] < 9)
		{
			answer[panelNumber]++;
		}
		else
		{
			answer[panelNumber] = 0;
		}

		UserData.SetTransceiverQuestAnswer(panelNumber, answer[panelNumber]);
		roomGO["Panel" + panelNumber].GetComponent<SpriteRenderer>().sprite = GameManager.atlasSprite4.GetSprite("DetailTransceiverQuest_Panel" + answer[panelNumber]);
	}

	/// <summary>
	/// 不正解ならReset
	/// </summary>
	private void AnswerCheck()
	{
		// Off the end stage, OK does nothing at all: no failure text and no reset.
		if (UserData.nowStageNumber != Const.End_StageNumber) return;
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

	/// <summary>
	/// isEqualによって正解、不正解の判定
	/// </summary>
	private void AnswerJudge()
	{
		if (!isEpual)
		{
			gameManager.ShowTapText("QuestFailure");
			Reset();
		}
		else
		{
			FlagModel.SetFlag(FlagModel.Key.TransceiverQuestClear, true);
			gameManager.ShowTapText("QuestClear");
		}
	}
}
