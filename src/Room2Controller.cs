/*
 * Drives a main room across stages 1 to 4. FirstRoomImage switches on each stage's objects, and
 * ChangeImagesByFlag applies the saved flags. Taps on dropped objects store a name in
 * UserData.dropObjectName, and tree taps store UserData.treeNumber; the DropObject and Tree detail
 * views read these. Every handler returns early while UserData.isAnimation is set, which the
 * shovel tween holds for its whole run. The shovel and pole uses consume the selected item and set
 * flags, so the result persists on later visits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Room2Controller : LayoutController
{
	private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
	private GameManager gameManager;

	// アニメーション関連
	private Transform bossTF;
	/// <summary>
	/// These renderers are cached once per activation and shared by the dig tween and the stage-1
	/// flag branch, which sets the tween's end values directly.
	/// </summary>
	private SpriteRenderer boss1SR, boss2SR, boss3SR, SnowMtSR;

	public override IEnumerator OnActiveLayout()
	{
		UnityEngine.Analytics.Analytics.CustomEvent("Room2");
		UserData.isDetail = false;
		ObjectController.GetAllGameObject(this.gameObject);
		roomGO = ObjectController.ObjectGO;

		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

		// 矢印
		if (UserData.nowStageNumber == 1)
		{
			gameManager.SetArrow("R");
		}
		else
		{
			gameManager.SetArrow("LR");
		}

		// アニメーション用
		bossTF = roomGO["Boss3"].transform;
		boss1SR = roomGO["Boss1"].GetComponent<SpriteRenderer>();
		boss2SR = roomGO["Boss2"].GetComponent<SpriteRenderer>();
		boss3SR = roomGO["Boss3"].GetComponent<SpriteRenderer>();
		SnowMtSR = roomGO["SnowMt2"].GetComponent<SpriteRenderer>();


		// アイテム
		ClickEvent.SetOnClickEvent(roomGO["Boots"], () =>
		{
			if (UserData.isAnimation) return;
			UserData.dropObjectName = "Boots";
			gameManager.ShowDetail("DropObject");
		});

		// アイテム
		ClickEvent.SetOnClickEvent(roomGO["Bucket"], () =>
		{
			if (UserData.isAnimation) return;
			UserData.dropObjectName = "Bucket";
			gameManager.ShowDetail("DropObject");
		});

		// アイテム
		ClickEvent.SetOnClickEvent(roomGO["Gloves"], () =>
		{
			if (UserData.isAnimation) return;
			UserData.dropObjectName = "Gloves";
			gameManager.ShowDetail("DropObject");
		});

		// アイテム
		ClickEvent.SetOnClickEvent(roomGO["Ski"], () =>
		{
			if (UserData.isAnimation) return;
			UserData.dropObjectName = "Ski";
			gameManager.ShowDetail("DropObject");
		});

		// アイテム
		ClickEvent.SetOnClickEvent(roomGO["Stock"], () =>
		{
			if (UserData.isAnimation) return;
			// The pole and Bag2 open the view only on stage 2; on other stages the tap is ignored.
			if (UserData.nowStageNumber != 2) return;
			UserData.dropObjectName = "Stock";
			gameManager.ShowDetail("DropObject");
		});

		// バッグ2
		ClickEvent.SetOnClickEvent(roomGO["Bag2"], () =>
		{
			if (UserData.isAnimation) return;
			if (UserData.nowStageNumber != 2) return;
			UserData.dropObjectName = "Bag";
			gameManager.ShowDetail("DropObject");
		});



		// 木
		ClickEvent.SetOnClickEvent(roomGO["TreeDirt2"], () =>
		{
			if (UserData.isAnimation) return;
			// Tree numbers 2, 4, 5 and 7 are the values DetailTreeController switches on.
			UserData.treeNumber = 2;
			gameManager.ShowDetail("Tree");
		});

		// 木
		ClickEvent.SetOnClickEvent(roomGO["TreeDirt4"], () =>
		{
			if (UserData.isAnimation) return;
			UserData.treeNumber = 4;
			gameManager.ShowDetail("Tree");
		});

		// 木
		ClickEvent.SetOnClickEvent(roomGO["TreeDirt5"], () =>
		{
			if (UserData.isAnimation) return;
			UserData.treeNumber = 5;
			gameManager.ShowDetail("Tree");
		});

		// 木
		ClickEvent.SetOnClickEvent(roomGO["TreeDirt7"], () =>
		{
			if (UserData.isAnimation) return;
			UserData.treeNumber = 7;
			gameManager.ShowDetail("Tree");
		});

		// 雪山１
		ClickEvent.SetOnClickEvent(roomGO["SnowMt1"], () =>
		{
			if (UserData.isAnimation) return;
			UseItemShovel();
		});

		// バッグ1
		ClickEvent.SetOnClickEvent(roomGO["Bag1"], () =>
		{
			if (UserData.isAnimation) return;
			UseItemStock();
		});

		// 猫
		ClickEvent.SetOnClickEvent(roomGO["Cat"], () =>
		{
			if (UserData.isAnimation) return;
			gameManager.ShowTapText("OnClickWhiteCatR2");
		});

		FirstRoomImage(UserData.nowStageNumber);
		yield return null;
	}

	// 最初から配置しておきたいオブジェクトを表示させたりする
	private void FirstRoomImage(int _stageNumber)
	{
		switch (_stageNumber)
		{
			case 1:
				roomGO["SnowDrop"].SetActive(true);
				roomGO["Bag1"].SetActive(true);
				roomGO["Stock"].SetActive(true);
				roomGO["SnowMt1"].SetActive(true);
				roomGO["Cat"].SetActive(true);
				roomGO["Boss2"].SetActive(true);
				roomGO["Boss3"].SetActive(true);
				break;
			case 2:
				roomGO["Bag1"].SetActive(true);
				roomGO["Stock"].SetActive(true);
				roomGO["SnowMt2"].SetActive(true);
				// Set fully opaque here, because only stage 1 fades SnowMt2 in through the tween.
				roomGO["SnowMt2"].GetComponent<SpriteRenderer>().color =new Color(1, 1, 1, 1);
				break;
			case 3:
				roomGO["Bag2"].SetActive(true);
				roomGO["SnowMt2"].SetActive(true);
				roomGO["SnowMt2"].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				break;
			case 4:
				roomGO["Bag2"].SetActive(true);
				roomGO["SnowMt2"].SetActive(true);
				roomGO["SnowMt2"].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				roomGO["Dirt"].SetActive(true);
				break;
			default:
				break;
		}

		ChangeImagesByFlag(UserData.nowStageNumber);
	}

	// フラグで画像を変更する
	private void ChangeImagesByFlag(int _stageNumber)
	{
		switch (_stageNumber)
		{
			case 1:
				if (FlagModel.GetFlag(FlagModel.Key.UseItemShovel1))
				{
					roomGO["SnowMt1"].SetActive(false);
					roomGO["SnowMt2"].SetActive(true);
					roomGO["Shovel"].SetActive(true);
					// Reproduces the end state of UseShovelAnimation without animating: Boss1
					// invisible, Boss3 opaque and moved to (3, 0, -10). Revisiting after the dig
					// therefore shows the result at once.
					SnowMtSR.color = new Color(1, 1, 1, 1);
					boss1SR.color = new Color(1, 1, 1, 0);
					boss3SR.color = new Color(1, 1, 1, 1);
					bossTF.localPosition = new Vector3(3f, 0f, -10f);
				}
				break;
			case 2:
				if (FlagModel.GetFlag(FlagModel.Key.GetItemStock))
				{
					roomGO["Stock"].SetActive(false);
				}
				if (FlagModel.GetFlag(FlagModel.Key.UseItemStock))
				{
					roomGO["Bag1"].SetActive(false);
					roomGO["Bag2"].SetActive(true);
				}
				break;
			case 3:
				break;
			case 4:
				break;
			default:
				break;
		}
	}

	// シャベルで雪山１を掘る
	private void UseItemShovel()
	{
		// Only selected item 1 digs; any other selection shows a hint and consumes nothing.
		if (UserData.selectedItem != 1)
		{
			gameManager.ShowTapText("UseItemShovelBefore");
			return;
		}
		gameManager.UseItem(false);

		Sound.PlaySE("Dig_in");

		// The flag is saved before the tween starts, so the stored state records the dig while the
		// visuals are still changing.
		FlagModel.SetFlag(FlagModel.Key.UseItemShovel1, true);
		UseShovelAnimation();
	}

	private void UseShovelAnimation()
	{
		// OnStart sets isAnimation and OnComplete clears it, so taps in this room stay blocked
		// until the sequence ends. The sequence runs at least to the 6-second callback that hides
		// SnowMt1.
		DOTween.Sequence()
			.OnStart(() => {
				UserData.isAnimation = true;
				roomGO["SnowMt2"].SetActive(true);
			})
			.Append(boss1SR.DOFade(0f, .8f).SetDelay(.5f))
			.Append(SnowMtSR.DOFade(1, .8f))
			.InsertCallback(1.5f, () => roomGO["Shovel"].SetActive(true))
			.Join(boss2SR.DOFade(1f, .8f))
			.Append(boss2SR.DOFade(0f, .8f).SetDelay(.8f))
			.Append(boss3SR.DOFade(1f, .8f))
			.Append(bossTF.DOLocalMove(new Vector3(3f, 0f, -10f), .5f).SetDelay(.8f))
			.InsertCallback(6f, () => roomGO["SnowMt1"].SetActive(false))
			.OnComplete(() => UserData.isAnimation = false)
			.Play();
	}

	// ストックを使ってバッグ1をバッグ2に置き換える
	private void UseItemStock()
	{
		if (UserData.nowStageNumber != 2) return;
		// Item 2 is the one GetItemStock adds in the drop-object view; any other selection shows a
		// hint instead.
		if (UserData.selectedItem != 2)
		{
			gameManager.ShowTapText("UseItemStockBefore");
			return;
		}
		gameManager.UseItem(false);

		Sound.PlaySE("Dig_in");

		FlagModel.SetFlag(FlagModel.Key.UseItemStock, true);
		// No animation here: the swap from Bag1 to Bag2 happens immediately through the flag pass.
		ChangeImagesByFlag(UserData.nowStageNumber);
	}
}
