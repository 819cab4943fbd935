/*
 * Runs a dial lock with two buttons that spin the dial one full turn in opposite directions. Each
 * press is recorded in order, and the fifth press triggers a comparison with a fixed sequence. A
 * wrong sequence shows a failure line and clears the record; a right one sets PostQuestClear and,
 * two seconds later, swaps the closed object for the open one to reveal a key. Taking the key
 * gives item 20 and hides it. Presses live only in fields and Reset runs on each activation, so a
 * partial sequence does not survive closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DetailPostQuestController : LayoutController
{
	//インスタンス
	GameManager gameManager;

	//トランスフォーム
	Transform dialTF;

	//ダイヤルを回した回数
	private int pushCount;
	//回転方向
	private float rotateZ;
	//回答
	private int[] answer = new int[6];
	//正解
	private int[] correctAnswer = new int[6] { 0, 2, 1, 2, 1, 1 };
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
		dialTF = roomGO["DialFront"].transform;

		gameManager.SetArrow(string.Empty);

		//閉じるボタン押した時の処理
		ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => {
			gameManager.HideDetail();
			Sound.PlaySE("pyoko", 1.0f);
		});

		//ダイヤルを回す処理
		for(int i = 1; i <= 2; i++)
		{
			var i_Copy = i;
			ClickEvent.SetOnClickEvent(roomGO["Button" + i], () => OnClickButton(i_Copy), true);
		}

		//タイヤの鍵を取得
		ClickEvent.SetOnClickEvent(roomGO["Key"], () => GetItemKey());

		Reset();
		ChangeImagesByFlag();

		yield return null;
	}

	//フラグに応じて表示を変更
	private void ChangeImagesByFlag()
	{
		//クエスト解除
		if (FlagModel.GetFlag(FlagModel.Key.PostQuestClear))
		{
			roomGO["CloseObject"].SetActive(false);
			roomGO["OpenObject"].SetActive(true);
		}
		//鍵取得
		if (FlagModel.GetFlag(FlagModel.Key.GetItemKey2))
		{
			roomGO["Key"].SetActive(false);
		}
	}

	//鍵を取得
	private void GetItemKey()
	{
		if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
		{
			gameManager.IsItemMax();
			return;
		}

		gameManager.GetItem(20);
		FlagModel.SetFlag(FlagModel.Key.GetItemKey2, true);
		gameManager.ShowTapText("GetItemDoorKey");

		//フラグに応じて置き場の変更
		ChangeImagesByFlag();
	}

	//初期化をする
	private void Reset()
	{
		for (int i = 1; i <= 5; i++)
		{
			answer[i] = 0;
		}

		pushCount = 0;
		isEpual = true;
	}

	//ダイヤルを回す処理
	private void OnClickButton(int buttonNumber)
	{
		//正解していたら処理終了
		if (FlagModel.GetFlag(FlagModel.Key.PostQuestClear)) { return; }

		pushCount++;
		Sound.PlaySE("pyoko", 1.0f);
		// pushCount is 1 to 5 here: a wrong fifth press resets it to 0, and after a right one the
		// clear flag stops further presses.
		answer[pushCount] = buttonNumber;


        //回転量
        if (buttonNumber == 1)
        {
            rotateZ = 360f;
        }
        else if (buttonNumber == 2)
        {
            rotateZ = -360f;
        }

        // Button 1 gives +360 and button 2 gives -360; no other button numbers are registered.
        DialAnimation(rotateZ);		//回転

		//５個押したら答え合わせする
		if (pushCount == 5)
		{
			AnswerCheck();
		}
	}

	//ダイヤルを回す処理
	private void DialAnimation(float _direction)
	{
		//アニメーション
		DOTween.Sequence()
			.OnStart(() =>
			{

			})
			//回転させる処理
			.Append(dialTF.DORotate(new Vector3(0, 0, _direction), 0.5f, RotateMode.LocalAxisAdd))
			.OnComplete(() =>
			{
			}).Play();
	}

	//答え合わせをする
	private void AnswerCheck()
	{
		isEpual = true;
		for (int i = 0; i <= answer.Length - 1; i++)
		{
			if (!correctAnswer[i].Equals(answer[i]))
			{
				isEpual = false;
				break;
			}
		}

		//答え判定
		if (!isEpual)
		{
			Debug.Log("不正解");

			gameManager.ShowTapText("QuestFailure");
			Reset();
			return;
		}
		else
		{
			Debug.Log("正解");

			gameManager.ShowTapText("QuestClear");
			FlagModel.SetFlag(FlagModel.Key.PostQuestClear, true);

			// Invoke calls the method by name after 2 seconds, so the clear line shows before the
			// lock visibly opens.
			Invoke("ChangeImagesByFlag", 2.0f);
		}
	}

	/// <summary>
	/// Shared by every instance of this class and replaced with ObjectController.ObjectGO on each
	/// activation.
	/// </summary>
	static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
