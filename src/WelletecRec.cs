/*
 * Persistent startup object. The first instance found survives scene loads and initializes the
 * shared systems, preferences, app rating, app state, ads and IAP. Any other copy destroys itself
 * in Awake. On a launch with network access it counts starts, shows the web information view and
 * may ask for a rating.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using com.norriria.gameworks;

public class WelletecRec : MonoBehaviour {

	private static int app_start_times ;

	public static WelletecRec Instance
	{
		get
		{
			if (_rec == null)
			{
				_rec = (WelletecRec)FindObjectOfType(typeof(WelletecRec));
				if (_rec == null)
				{
					Debug.LogError(typeof(WelletecRec) + "is nothing");
				}
			}
			return _rec;
		}
	}

	private void Awake()
	{
		// Instance resolves to the first WelletecRec that FindObjectOfType returns, so every other
		// copy is destroyed before running any initialization.
		if (this != Instance)
		{
			Destroy(this.gameObject);
			return;
		}

		DontDestroyOnLoad(this.gameObject);

		GameworksSystem.InitAllSystem();

		XPlayerPrefs.Init();
		GameworksAppRate.Init();
		StartCoroutine(TryRateStars());

		SingletonMono<GWAppState>.Instance.Initialize();
		SingletonMono<GWAppState>.Instance.BindEvent_OnGameIsFocused(OnGameRefocused, "WelletecRec->OnGameRefocused");
		GameConsts.CheckJailBroken();
		

		SingletonMono<GameAdManager>.Instance.Init();
		GameIAPManager.Init();
	}

	IEnumerator TryRateStars(){
		// Offline launches exit at once and are not counted. Online, a fourth launch reads 3,
		// stores 4 and shows the rating prompt, which appears on launches 4 through 7. The stored
		// count is capped at 100.
		if (Application.internetReachability!=NetworkReachability.NotReachable) {
			yield return new WaitForSeconds (2.0f);
			app_start_times = XPlayerPrefs.GetInt ("APPSTART_TIMES", 0);
			app_start_times++; 
			ShowWelletecAd ();
			if (app_start_times >= 4 && app_start_times < 8) {
				GameworksAppRate.ShowRateApp ();
			}

			if (app_start_times > 100) {
				app_start_times = 100;
			}

			XPlayerPrefs.SetInt ("APPSTART_TIMES", app_start_times); 
			XPlayerPrefs.Save (); 
			Debug.Log ("app start times" + app_start_times);

		} else {
			yield break;
		}
	}

	public static void  ShowWelletecAd(){
		com.norriria.gameworks.webview.SimpleWebview.ShowWebviewInformation (GameConsts.BUNDLE_ID, SingletonMono<GameworksTrackerMgr>.Instance.GetChannelID(),Application.platform,
			delegate() {
			});
	}

	bool isShownAd;
	int count;
	void OnGameRefocused()
	{
		count++;
		// From the second refocus outside the editor this logs once and sets isShownAd; after that
		// it only keeps counting.
		if (!isShownAd&& count>=2 && !Application.isEditor) {
			Debug.Log ("OnGameRefocused");
			isShownAd = true;
		}
	}

	static WelletecRec _rec = null;

}
