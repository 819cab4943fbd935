/*
 * Sets up a main room whose contents depend on the stage. Several taps open detail views only on
 * the end stage, the mouse toggles a speech bubble, and the tape, lighter and pot taps add items.
 * FirstRoomImage switches on each stage's starting objects and then calls ChangeImagesByFlag,
 * which applies the saved flags. Each pickup calls ChangeImagesByFlag again, so its change shows
 * at once. Once TransceiverQuestClear is set, the epilogue text is shown every time the room
 * activates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room11Controller : LayoutController
{
	private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
	GameManager gameManager;

	public override IEnumerator OnActiveLayout()
	{
		// Marks this as a room rather than a detail view. Unlike the detail controllers, it does
		// not call HideDictionary.
		UserData.isDetail = false;
		ObjectController.GetAllGameObject(this.gameObject);
		roomGO = ObjectController.ObjectGO;

		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

		// 左矢印
		gameManager.SetArrow("L");

		// 絵
		ClickEvent.SetOnClickEvent(roomGO["Picture"], () =>
		{
			if (UserData.nowStageNumber != Const.End_StageNumber) return;
			gameManager.ShowDetail("Picture");
		});

		// 食いかけタヌキ
		ClickEvent.SetOnClickEvent(roomGO["RaccoonDog"], () =>
		{
			if (UserData.nowStageNumber != Const.End_StageNumber) return;
			gameManager.ShowDetail("RaccoonDog");
		});

		// 本棚（クエスト）
		ClickEvent.SetOnClickEvent(roomGO["DoorClose"], () =>
		{
			if (UserData.nowStageNumber != Const.End_StageNumber) return;
			gameManager.ShowDetail("ShelfQuest");
		});

		// 机（クエスト）
		ClickEvent.SetOnClickEvent(roomGO["DeskQuest"], () =>
		{
			// This tap has no stage guard, but on the end stage FirstRoomImage switches DeskQuest
			// off.
			gameManager.ShowDetail("SlideQuest");
		});

		// 手紙、トランシーバー、発光パネルセット
		ClickEvent.SetOnClickEvent(roomGO["Transceiver"], () =>
		{
			if (UserData.nowStageNumber != Const.End_StageNumber) return;
			gameManager.ShowDetail("TransceiverQuest");
		});

		// ネズミ
		ClickEvent.SetOnClickEvent(roomGO["Mouse"], () =>
		{
			OnClickMouse();
		});

		// ガムテープ
		ClickEvent.SetOnClickEvent(roomGO["Tape"], () =>
		{
			GetItemTape();
		});

		// ライター
		ClickEvent.SetOnClickEvent(roomGO["DeskSlide1"], () =>
		{
			GetItemLighter();
		});

		// 壺
		ClickEvent.SetOnClickEvent(roomGO["Cheese"], () =>
		{
			GetItemPot();
		});

		// 猫
		ClickEvent.SetOnClickEvent(roomGO["Cat"], () =>
		{
			gameManager.ShowTapText("OnClickWhiteCatR11");
		});

		// Runs before the layout pass, so the text appears while the objects are still being
		// arranged.
		if (FlagModel.GetFlag(FlagModel.Key.TransceiverQuestClear))
		{
			gameManager.ShowTapText("Epilogue");
		}

		FirstRoomImage(UserData.nowStageNumber);
		yield return null;
	}

	// 最初から配置しておきたいオブジェクトを表示させたりする
	private void FirstRoomImage(int _stageNumber)
	{
		switch (_stageNumber)
		{
			case Const.StartChallenge_StageNumber:
				roomGO["Mouse"].SetActive(true);
				roomGO["Tape"].SetActive(true);
				break;
			case Const.End_StageNumber:
				roomGO["DeskSlide2"].SetActive(true);
				roomGO["DeskQuest"].SetActive(false);
				roomGO["Cat"].SetActive(true);
				break;
			default:
				break;
		}

		ChangeImagesByFlag(UserData.nowStageNumber);
	}

	private void ChangeImagesByFlag(int _stageNumber)
	{
		switch (_stageNumber)
		{
			case Const.StartChallenge_StageNumber:
				if (FlagModel.GetFlag(FlagModel.Key.GetItemTape))
				{
					roomGO["Tape"].SetActive(false);
				}

				// Order matters: with both flags set, DeskSlide1 is switched on and then off,
				// leaving DeskSlide2 visible, which is also the end stage's starting image.
				if (FlagModel.GetFlag(FlagModel.Key.SlideQuestClear))
				{
					roomGO["DeskQuest"].SetActive(false);
					roomGO["DeskSlide1"].SetActive(true);
				}

				if (FlagModel.GetFlag(FlagModel.Key.GetItemLighter))
				{
					roomGO["DeskSlide1"].SetActive(false);
					roomGO["DeskSlide2"].SetActive(true);
				}
				break;
			case Const.End_StageNumber:
				if (FlagModel.GetFlag(FlagModel.Key.ShelfQuestClear))
				{
					roomGO["DoorClose"].SetActive(false);
					roomGO["DoorOpen"].SetActive(true);
				}

				if (FlagModel.GetFlag(FlagModel.Key.GetItemPot))
				{
					roomGO["Cheese"].SetActive(false);
				}

				if (FlagModel.GetFlag(FlagModel.Key.PictureQuestClear))
				{
					// Moves the picture to a fixed local position with no animation, so it is
					// placed the same way on every activation.
					roomGO["Picture"].transform.localPosition = new Vector3(0, -85, -4);
				}
				break;
			default:
				break;
		}
	}

	// ネズミ関連
	private void OnClickMouse()
	{
		// A plain toggle: the first tap shows the bubble and its text, and the next tap hides it.
		// activeInHierarchy is also false while a parent is inactive.
		if (!roomGO["FukidashiBath"].activeInHierarchy)
		{
			roomGO["FukidashiBath"].SetActive(true);
			gameManager.ShowTapText("OnClickMouseR11");
		}
		else
		{
			roomGO["FukidashiBath"].SetActive(false);
		}
	}

	// ガムテープ
	private void GetItemTape()
	{
		// A full inventory stops the pickup before the flag is set, so the tape stays visible.
		if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
		{
			gameManager.IsItemMax();
			return;
		}

		gameManager.GetItem(21, true);
		FlagModel.SetFlag(FlagModel.Key.GetItemTape, true);
		gameManager.ShowTapText("GetItemTape");

		ChangeImagesByFlag(UserData.nowStageNumber);
	}

	// ライター
	private void GetItemLighter()
	{
		if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
		{
			gameManager.IsItemMax();
			return;
		}

		// The lighter and pot pickups have no stage guard; they can be tapped only while
		// FirstRoomImage or the flags keep their objects active.
		gameManager.GetItem(Const.ITEM_LIGHTER, true);
		FlagModel.SetFlag(FlagModel.Key.GetItemLighter, true);
		gameManager.ShowTapText("GetItemLighter");
		ChangeImagesByFlag(UserData.nowStageNumber);
	}

	// 壺
	private void GetItemPot()
	{
		if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
		{
			gameManager.IsItemMax();
			return;
		}

		gameManager.GetItem(Const.ITEM_POT, true);
		FlagModel.SetFlag(FlagModel.Key.GetItemPot, true);
		gameManager.ShowTapText("GetItemPot");
		ChangeImagesByFlag(UserData.nowStageNumber);
	}
}
