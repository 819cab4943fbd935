/*
 * Shows a close-up of the object that Room2 named in UserData.dropObjectName, and handles the
 * close, pole and two zipper taps. OnActiveLayout fills roomGO from this layout's children and
 * calls ObjectController.HideDictionary before anything is switched on. SetImage then activates
 * the named object, and ChangeImagesByFlag applies the stage-2 flags on top of it. Each tap
 * handler records its result as a FlagModel flag and then calls ChangeImagesByFlag, so the visible
 * state follows the saved flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailDropObjectController : LayoutController
{
	/// <summary>
	/// Static, so every instance shares it. It is replaced by ObjectController.ObjectGO on each
	/// activation, and looking up a name the layout lacks throws KeyNotFoundException.
	/// </summary>
	private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
	GameManager gameManager;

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

		// アイテム
		ClickEvent.SetOnClickEvent(roomGO["Stock"], () =>
		{
			GetItemStock();

		});

		// カバンチャック1
		ClickEvent.SetOnClickEvent(roomGO["Zipper1"], () =>
		{
			OpenBag();

		});

		// カバンチャック2
		ClickEvent.SetOnClickEvent(roomGO["Zipper2"], () =>
		{
			GetItemMatch();

		});

		SetImage();
		yield return null;
	}

	private void SetImage()
	{
		// An empty or unknown name falls to default and activates nothing, but the flag pass below
		// still runs.
		switch(UserData.dropObjectName)
		{
			case "Boots":
				roomGO["Boots"].SetActive(true);
				break;
			case "Bucket":
				roomGO["Bucket"].SetActive(true);
				break;
			case "Gloves":
				roomGO["Gloves"].SetActive(true);
				break;
			case "Ski":
				roomGO["Ski"].SetActive(true);
				break;
			case "Stock":
				roomGO["Stock"].SetActive(true);
				break;
			case "Bag":
				roomGO["Bag"].SetActive(true);
				break;
			default:
				break;
		}

		ChangeImagesByFlag(UserData.nowStageNumber);
	}


	private void ChangeImagesByFlag(int _stageNumber)
	{
		switch(_stageNumber)
		{
			case 1:
				break;
			case 2:
				if (FlagModel.GetFlag(FlagModel.Key.GetItemStock))
				{
					roomGO["Stock"].SetActive(false);
				}
				// Order matters: with both bag flags set, Zipper2 is switched on and then off
				// again, which leaves only Zipper3 visible.
				if (FlagModel.GetFlag(FlagModel.Key.OpenBag))
				{
					roomGO["Zipper1"].SetActive(false);
					roomGO["Zipper2"].SetActive(true);

				}
				if (FlagModel.GetFlag(FlagModel.Key.GetItemMatch))
				{
					roomGO["Zipper2"].SetActive(false);
					roomGO["Zipper3"].SetActive(true);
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

	// ストック取得
	private void GetItemStock()
	{
		// The pole can only be taken on stage 2; on any other stage the tap does nothing.
		if (UserData.nowStageNumber != 2)
		{
			return;
		}

		// With a full inventory no flag is set, so the pole stays visible and can be tapped again
		// later.
		if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
		{
			gameManager.IsItemMax();
			return;
		}

		// Item 2 is the one Room2's UseItemStock later requires as the selected item.
		gameManager.GetItem(2, true);
		FlagModel.SetFlag(FlagModel.Key.GetItemStock, true);
		gameManager.ShowTapText("GetItemStock");

		ChangeImagesByFlag(UserData.nowStageNumber);
	}

	// バッグ開封
	private void OpenBag()
	{
		FlagModel.SetFlag(FlagModel.Key.OpenBag, true);
		Sound.PlaySE("zipper1");

		ChangeImagesByFlag(UserData.nowStageNumber);
	}

	// マッチ取得
	private void GetItemMatch()
	{
		if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
		{
			gameManager.IsItemMax();
			return;
		}

		gameManager.GetItem(3, true);
		FlagModel.SetFlag(FlagModel.Key.GetItemMatch, true);
		gameManager.ShowTapText("GetItemMatch");

		ChangeImagesByFlag(UserData.nowStageNumber);
	}
}
