/*
 * Methods named after rewarded video, interstitial and banner ad events. Most only write "Tester"
 * debug logs. Closing a rewarded video or an interstitial starts the "game" BGM again, opening an
 * interstitial stops all sound, and a banner click changes a stored counter.
 */
using UnityEngine;

public class VideoScript : MonoBehaviour {

	void Start() {
		Debug.Log("Tester VideoStart");
	}

	//ローデッドビデオのスクリプト
	void RewardedVideoAdOpenedEvent() {
		Debug.Log("Tester 開いた");
	}

	void RewardedVideoAdClosedEvent() {
		Sound.PlayBGM ("game");

		Debug.Log("Tester 閉じた" + AdController.watchMovie);
	}

	void RewardedVideoAvailabilityChangedEvent(bool canShowAd) {
		Debug.Log("Tester "+ "広告在庫の有無, value = "+ canShowAd);
	}

	void RewardedVideoAdStartedEvent() {
		Debug.Log("Tester " + "開始");
	}

	void RewardedVideoAdEndedEvent() {
		Debug.Log("Tester " + "終了" + AdController.watchMovie);
	}

	//ここから、インステの処理
	//インタースティシャル
	void InterstitialAdReadyEvent() {
		Debug.Log("Tester インステ表示可能");
	}

	void InterstitialAdShowSucceededEvent() {
		//これは使わない
	}

	void InterstitialAdClickedEvent() {
		//これも使わない
	}

	void InterstitialAdOpenedEvent() {
		Sound.StopAllSound ();
		Debug.Log("Tester インステ表示");
	}
	
	void InterstitialAdClosedEvent() {
		Sound.PlayBGM ("game");
	}

	void InterstitialAdRewardedEvent() {
	}

	//ここからバナーのスクリプト
	void BannerAdLoadedEvent() {

	}

	void BannerAdClickedEvent() {
		// Reads the stored "PausedCount" value, lowers it by one and writes it back. Nothing here
		// stops it going below zero.
		int pausedCount = UserData.GetInt("PausedCount");
		pausedCount--;
		UserData.SetInt("PausedCount", pausedCount);
	}

	void BannerAdScreenPresentedEvent() {
		//これも使わない
	}

	void BannerAdScreenDismissedEvent() {
		//これも使わない
	}

	void BannerAdLeftApplicationEvent() {
		//これも使わない
	}



}
