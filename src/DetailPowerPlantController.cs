/*
 * Handles a power-plant detail view. Tapping the quest area opens the PowerPlantQuest view, and
 * the shovel can be taken once as item 1 unless the inventory is full. ChangeImagesByFlag shows
 * the door button after UseItemButton, opens the door after PowerPlantQuestClear and hides the
 * shovel after GetItemShovel2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DetailPowerPlantController : LayoutController
{
	//インスタンス
	GameManager gameManager;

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
		//クエスト！ボタン押して、電気の答え合わせページへ
		ClickEvent.SetOnClickEvent(roomGO["QuestCollider"], () => gameManager.ShowDetail("PowerPlantQuest"));
		//シャベルを取得
		ClickEvent.SetOnClickEvent(roomGO["Shovel"], () => GetItemShovel());

		ChangeImagesByFlag();

		yield return null;
	}

	//フラグに応じて表示を変更
	private void ChangeImagesByFlag()
	{
		//ボタン使用した
		if (FlagModel.GetFlag(FlagModel.Key.UseItemButton))
		{
			roomGO["DoorButton"].SetActive(true);
		}

		//クエストクリア
		if (FlagModel.GetFlag(FlagModel.Key.PowerPlantQuestClear))
		{
			roomGO["CloseObject"].SetActive(false);
			roomGO["OpenObject"].SetActive(true);
		}

		//シャベル取得
		if (FlagModel.GetFlag(FlagModel.Key.GetItemShovel2))
		{
			roomGO["Shovel"].SetActive(false);
		}
	}

	//シャベルを取得
	private void GetItemShovel()
	{
		if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
		{
			gameManager.IsItemMax();
			return;
		}

		// Item 1 is the one Room8Controller's shovel handler requires for digging snow.
		gameManager.GetItem(1);
		FlagModel.SetFlag(FlagModel.Key.GetItemShovel2, true);
		gameManager.ShowTapText("GetItemShovel2");

		//フラグに応じて置き場の変更
		ChangeImagesByFlag();
	}

	static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
