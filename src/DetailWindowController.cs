/*
 * Shows a window close-up and turns on the icicle object numbered by UserData.windowNumber, which
 * Room8Controller sets to 1 or 2 just before opening this view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailWindowController : LayoutController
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

		ChangeImagesByFlag();

		yield return null;
	}

	//フラグに応じて表示を変更
	private void ChangeImagesByFlag()
	{
		// Only the chosen icicle object is turned on; the others are left as the layout has them.
		roomGO["Icicles" + UserData.windowNumber].SetActive(true);
	}

	static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
