using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;

/// <summary>
/// Item popup (Popup_GetItem): shows the picture and name of GameManager.popItemNumber. Choosing
/// the item's partner in the bag while it shows combines the two into their completion item.
/// </summary>
public class GetItemController : LayoutController
{
	static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();

	private GameManager gameManager;
	private ItemSettingBase itemData;

	/// <summary>
	/// 表示中に選ばれているアイテム
	/// </summary>
	private int selectedItem;

	/// <summary>
	/// 表示時の関数
	/// </summary>
	/// <returns></returns>
	public override IEnumerator OnActiveLayout()
	{
		ObjectController.GetAllGameObject(gameObject);
		popupGO = ObjectController.ObjectGO;

		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		itemData = gameManager.itemSetting.GetItemData(gameManager.popItemNumber);
		selectedItem = UserData.selectedItem;

		popupGO["ItemImage"].GetComponent<Image>().sprite = GameManager.iconAtlasSprite.GetSprite(itemData.itemGetImage);
		popupGO["ItemImage"].GetComponent<Image>().SetNativeSize();
		popupGO["ItemName"].GetComponent<TextMeshProUGUI>().text = itemData.itemName;

		//xボタン
		ClickEvent.SetOnClickEvent(popupGO["ButtonBatsu"], () => {
			gameManager.HidePopup();
		});
		yield return null;
	}

	private void Update()
	{
		// アイテム欄で別のアイテムが選ばれた時
		if (UserData.selectedItem == selectedItem) return;
		selectedItem = UserData.selectedItem;
		if (itemData.isSynthesis && selectedItem == itemData.synthesisNumber)
		{
			SynthesisItem();
		}
	}

	/// <summary>
	/// アイテムを合成する
	/// </summary>
	private void SynthesisItem()
	{
		gameManager.LostItem(itemData.itemNumber);
		gameManager.LostItem(itemData.synthesisNumber);
		// GetItem opens the popup again, now for the completion item.
		gameManager.GetItem(itemData.completionNumber);
		switch (itemData.completionNumber)
		{
			case 11:
				gameManager.ShowTapText("SynthesisItemFishingSet");
				break;
			case Const.ITEM_FIREWOOD_2:
				gameManager.ShowTapText("SynthesisItemFireWood");
				break;
			case 18:
				gameManager.ShowTapText("SynthesisItemPachinkoSet");
				break;
			case Const.ITEM_REMOVAL:
				gameManager.ShowTapText("SynthesisItemMemo");
				break;
		}
	}
}
