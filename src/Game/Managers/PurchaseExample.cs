/*
 * A test screen for purchases, ads, sharing and saved preferences. Start first looks up the
 * buttons and labels under BasePanel and wires their clicks. It then initializes the shared
 * systems and the IAP manager and requests store prices. The buy buttons pass the two product IDs
 * to GameIAPManager and log success or failure to the on-screen text. RefreshItems runs after the
 * price and restore callbacks and the delete button; it locks the second item's button as
 * "Purchased" once its stored flag is 1. Sharing captures the screen to a JPEG under
 * persistentDataPath/datas and hands its path to the native share component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using com.norriria.gameworks;
using System.IO;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace Game.Managers
{
	public class PurchaseExample : MonoBehaviour
	{
		Button shareButton,showInstButton,showVideoAdButton,purchaseConsumableButton,purchaseNonConsumableButton,
	       getPriceButton,getRestoreButton,deletePrefsButton;
		Text outputMsgWindow,purchaseConsumableButtonText,purchaseNonConsumableButtonText;
		/// <summary>
		/// pay_item_0 is the consumable starter item and pay_item_1 the non-consumable test item
		/// from IAPProductstTable.
		/// </summary>
		private string pay_item_0 = GameProducts.ITEM0;
		private string pay_item_1 = GameProducts.ITEMTEST;
		void InitComponents()
		{
			showInstButton              = transform.Find("BasePanel/ButtonShowInst").GetComponent<Button>();
			showVideoAdButton           = transform.Find("BasePanel/ButtonShowVideo").GetComponent<Button>();

			shareButton                 = transform.Find("BasePanel/ButtonShare").GetComponent<Button>();
			deletePrefsButton           = transform.Find("BasePanel/ButtonDeletePrefs").GetComponent<Button>();

			purchaseConsumableButton    = transform.Find("BasePanel/Items/UIItem_0/Button").GetComponent<Button>();
			purchaseNonConsumableButton = transform.Find("BasePanel/Items/UIItem_1/Button").GetComponent<Button>();

			purchaseConsumableButtonText = transform.Find("BasePanel/Items/UIItem_0/Button/Text").GetComponent<Text>();
			purchaseNonConsumableButtonText = transform.Find("BasePanel/Items/UIItem_1/Button/Text").GetComponent<Text>();

			getPriceButton              = transform.Find("BasePanel/ButtonGetPrice").GetComponent<Button>();
			getRestoreButton            = transform.Find("BasePanel/ButtonRestore").GetComponent<Button>();

			outputMsgWindow             = transform.Find("BasePanel/OutputMessage").GetComponent<Text>();




			getPriceButton.onClick      .AddListener(() => OnGetPriceButton_Clicked());
			purchaseConsumableButton.onClick   .AddListener(() => OnPurchaseConsumableButton_Clicked());
			purchaseNonConsumableButton.onClick    .AddListener(() => OnPurchaseNonConsumableButton_Clicked());
			deletePrefsButton.onClick      .AddListener(() => RemoveAllPlayerPrefs());
			showInstButton .onClick        .AddListener(() => OnShowInstButton_Clicked());
			showVideoAdButton .onClick     .AddListener(() => OnShowVideoAdButton_Clicked());
			shareButton.onClick            .AddListener(() => OnShareButton_Clicked());
			getRestoreButton.onClick       .AddListener(() => OnGetRestoreButton_Clicked());
		}

		// Use this for initialization
		void Start()
		{
			// Components must be wired before InitAllSystem, since the price request callback
			// reads these buttons and labels.
			InitComponents();
			InitAllSystem();
		}

		void InitAllSystem()
		{
			GameworksSystem.InitAllSystem();

			GameworksAppRate.Init();
			SingletonMono<XPlayerPrefsAppListener>.Instance.Init();
			SingletonMono<GameAdManager>.Instance.Init();

			// Logs the stored value, or "null" on a first run, then writes "test". The next launch
			// logs "test" unless the preferences have been deleted.
			Debug.LogFormat("XPlayerPrefs test [{0}]", XPlayerPrefs.GetString("test","null"));
			XPlayerPrefs.SetString("test","test");

			Debug.LogWarning("测试读取本地化资源test.txt");

			// The price request is issued only after the IAP manager has been initialized.
			GameIAPManager.Init();
			GetItemPriceTable();
		}

        public static void  ShowWelletecAd(){
			com.norriria.gameworks.webview.SimpleWebview.ShowWebviewInformation (GameConsts.BUNDLE_ID, SingletonMono<GameworksTrackerMgr>.Instance.GetChannelID(), Application.platform,
				delegate() {
			});
		}


		void RateApp()
		{
			GameworksAppRate.ShowRateApp();
		}

		private void GetItemPriceTable()
		{
			GameIAPManager.RequestNetworkPrice(() =>
			{
				// At most one label is set here: the consumable one whenever its button is
				// interactable. RefreshItems then rewrites the non-consumable label anyway,
				// showing currency plus LocalizedPrice, for example "CNY228" before any store
				// update.
				if (purchaseConsumableButton.interactable)
				{
					// Code and price are joined with no separator, so ITEM0 shows "CNY18" until
					// UpdatePrice changes it.
					purchaseConsumableButtonText.text = IAPProductstTable.GetItem(pay_item_0).CurrencyType + IAPProductstTable.GetItem(pay_item_0).Price;
				}
				else if (purchaseNonConsumableButton.interactable)
				{
					purchaseNonConsumableButtonText.text = IAPProductstTable.GetItem(pay_item_1).CurrencyType + IAPProductstTable.GetItem(pay_item_1).Price;
				}
				RefreshItems();
			});
		}

		private void OnPurchaseConsumableButton_Clicked()
		{
			GameIAPManager.BuyItem(pay_item_0, (s) =>
			{
				LogOutput(string.Format("Buy {0} Success!", s));
			}, (e) =>
			{
				LogOutput(string.Format("Buy {0} Fail!", e));
			});
		}

		private void OnPurchaseNonConsumableButton_Clicked()
		{
			GameIAPManager.BuyItem(pay_item_1, (s) =>
			{
				LogOutput(string.Format("Buy {0} Success!", s));
			}, (e) =>
			{
				LogOutput(string.Format("Buy {0} Fail!", e));
			});
		}

		private void OnGetPriceButton_Clicked()
		{
			ClearOutput();
			GetItemPriceTable();
		}

		private void OnGetRestoreButton_Clicked()
		{
			GameIAPManager.RestorePurchase((p) =>
			{
				ClearOutput();
				// A null list from the restore callback is shown as an empty join instead of
				// throwing.
				LogOutput(string.Format("Got RestorePurchase ID list {0}", string.Join(", ", p ?? new string[0])));
				RefreshItems();
			});
		}

		private void OnShareButton_Clicked()
		{
			// File.WriteAllBytes fails if the folder is missing, so the folder is created before
			// the capture coroutine writes into it.
			string vfolderPath = Application.persistentDataPath + "/datas/";
			if (!Directory.Exists(vfolderPath))
			{
				ClearOutput();
				Debug.Log("create temp directory");
				Directory.CreateDirectory(vfolderPath);
			}
			StartCoroutine(shareScreenshot(vfolderPath));
		}

		private void OnShowVideoAdButton_Clicked()
		{
			SingletonMono<GameAdManager>.Instance.ShowVideo(() =>
			{
				LogOutput("播放视频广告成功");
			},()=>{
				LogOutput("播放视频广告失败");
			});
		}

		private void OnShowInstButton_Clicked()
		{
			SingletonMono<GameAdManager>.Instance.ShowInterstitial();
			LogOutput("尝试播放插屏广告");
		}

		IEnumerator shareScreenshot(string vpath)
		{
			// Capturing at end of frame reads the fully rendered frame.
			yield return new WaitForEndOfFrame();

			Texture2D t = ScreenCapture.CaptureScreenshotAsTexture();
			byte[] d = t.EncodeToJPG();
			Destroy(t);

			File.WriteAllBytes(vpath + "/screencapture.jpg", d);
			yield return new WaitForEndOfFrame();
			yield return new WaitForSeconds(0.2f);
			string shareImagePath = GetScreenShotPath("screencapture.jpg");
			string shareURL = GameConsts.GAME_INFO_URL;
			string caption = "游戏标题";
			string shareText = "微博内容";
			SingletonMono<GameworksNativeShare>.Instance.Share(caption, shareText, shareURL, shareImagePath);
		}

		private static string GetScreenShotPath(string name)
		{
			string shareImagePath = string.Empty;
			// Every branch builds the same persistentDataPath/datas/name path.
			switch (Application.platform)
			{
				case RuntimePlatform.Android:
					shareImagePath = Application.persistentDataPath + "/datas/" + name;
					break;
				case RuntimePlatform.IPhonePlayer:
					shareImagePath = Application.persistentDataPath + "/datas/" + name;
					break;
				default:
					shareImagePath = Application.persistentDataPath + "/datas/" + name;
					break;
			}
			return shareImagePath;
		}

		private void RefreshItems()
		{
			// The product ID doubles as the preference key. A value of 1 means purchased; any
			// other value, including the default 0, re-enables the button and shows its price.
			int purchased_1 = XPlayerPrefs.GetInt(pay_item_1, 0);
			if(purchased_1==1)
			{
				purchaseNonConsumableButton.interactable = false;
				purchaseNonConsumableButtonText.text = "Purchased";
			}
			else
			{
				purchaseNonConsumableButton.interactable = true;
				IAPProdcutItem p0 = IAPProductstTable.GetItem(pay_item_1);
				purchaseNonConsumableButtonText.text = p0.CurrencyType + p0.LocalizedPrice;
			}
		}

		private void RemoveAllPlayerPrefs()
		{
			// Clearing all preferences also clears the purchased flag, so RefreshItems unlocks the
			// non-consumable button.
			XPlayerPrefs.DeleteAll();
			ClearOutput();
			RefreshItems();
		}

		private void ClearOutput()
		{
			outputMsgWindow.text = string.Empty;
		}

		private void LogOutput(string s)
		{
			outputMsgWindow.text += "\n";
			outputMsgWindow.text += s;
		}
	}
}
