/*
 * Shows the close-up of a tree picked in Room2, which stores the tree's number in
 * UserData.treeNumber before opening this view. ChangeImagesByFlag turns on at most one dirt patch
 * for that number; other numbers show none.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailTreeController : LayoutController
{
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

		ChangeImagesByFlag();

		yield return null;
	}

	private void ChangeImagesByFlag()
	{
		// The patch names do not follow the tree numbers: tree 2 shows Dirt3, tree 4 shows Dirt1
		// and tree 5 shows Dirt2.
		switch (UserData.treeNumber)
		{
			case 2:
				roomGO["Dirt3"].SetActive(true);
				break;
			case 4:
				roomGO["Dirt1"].SetActive(true);
				break;
			case 5:
				roomGO["Dirt2"].SetActive(true);
				break;
			case Const.End_StageNumber:
				roomGO["Dirt4"].SetActive(true);
				break;
			default:
				break;
		}
	}
}
