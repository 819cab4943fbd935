/*
 * Runs the game-over screen: on activation it gathers the CanvasClear objects, lowers PausedCount,
 * stops sound and hides the bottom banner. Its buttons either return to the game in the same room
 * or open the share action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SocialConnector;

public class GameOverManager : LayoutController
{
	AtlasSprite atlasSprite1;
	private Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

	public override IEnumerator OnActiveLayout()
	{

		// クリア画面にあるアイテム情報を取ってくる
		ObjectController.GetAllGameObject(GameObject.Find("CanvasClear"));
		GO = ObjectController.ObjectGO;

        // 記録用のカウントを減らす
        int pausedCount = UserData.GetInt("PausedCount");
        // GameManager.Update shows an interstitial once PausedCount reaches 3; here 3 drops to 2.
        pausedCount--;
        UserData.SetInt("PausedCount", pausedCount);

        // 音止める
        Sound.StopAllSound();
        // 下バナー消す
        AdController.HideBottomBanner();
		yield return null;
	}

	// ゲームオーバーコンティニューボタンが押された時
	public void OnClickButtonContinue()
	{
		Sound.PlaySE("pyoko");
		UserData.SetFlag("GameOverContinue", true);
		LayoutController.ChangeScene("GameScene");
	}

	// ゲームオーバーにある引き継ぎボタンが押された時
	public void OnClickButtonTwitter()
	{
		Sound.PlaySE("pyoko");
		// シェアメソッド（ツイッター、LINE、引き継ぎ）
		GO["ButtonTwitter"].GetComponent<ShareController>().OnClickShare();
	}
}
