/*
 * Runs a two-page tutorial popup: the first OnClickTutorial call hides Tutorial1 and shows
 * Tutorial2, and the second saves the TutorialFinish flag and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Tutorial1Controller : LayoutController
{
	static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();

	/// <summary>
	/// クリック回数
	/// </summary>
	private int clickCount;

	public Tutorial1Controller()
	{
		
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public void Hide()
	{
		// Clears the popup flag before the popup's GameObject is destroyed.
		UserData.showPopup = false;
		Destroy(this.gameObject);
	}

	/// <summary>
	/// 表示時の関数
	/// </summary>
	/// <returns></returns>
	public override IEnumerator OnActiveLayout()
	{
		ObjectController.GetAllGameObject(gameObject);
		popupGO = ObjectController.ObjectGO;
		yield return null;
	}

	/// <summary>
	/// チュートリアル押下
	/// </summary>
	public void OnClickTutorial()
	{
		// Clicks after the second match neither branch and do nothing.
		clickCount++;
		if (clickCount == 1)
		{
			Next();
		}
		else if (clickCount == 2)
		{
			Finish();
		}
	}

	/// <summary>
	/// 次のチュートリアルへ
	/// </summary>
	private void Next()
	{
		popupGO["Tutorial1"].SetActive(false);
		popupGO["Tutorial2"].SetActive(true);
	}

	/// <summary>
	/// チュートリアルを終了
	/// </summary>
	private void Finish()
	{
		// Saves the flag before Hide destroys the popup.
		UserData.SetFlag("TutorialFinish", true);
		Hide();
	}
}
