/*
 * Shows a panel of ad buttons, each an image that opens a link when tapped. ShowWebviewInformation
 * checks a config file from the assets, creates a root object kept across scene loads and loads a
 * landscape or portrait panel prefab under it. ShowWebview then requests the ad JSON, and
 * tryParseData clones a hidden GViewButton per item that appears once its image has downloaded.
 * After a short delay the buttons become usable and a countdown starts. Each way of closing the
 * panel goes through OnCloseButton_Clicked, which runs the close listener once and destroys the
 * whole root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.norriria.gameworks.webview {
    [RequireComponent(typeof(RawImage))]
    public class GViewButton : MonoBehaviour, IPointerClickHandler {
        RawImage webTexture;
        string pUrl;
        string textureUrl;
        static float clickInterval = 0.5f;
        public const int BaseWidth = 800;

        [HideInInspector]
        public bool IsClickable = false;

        float lastTime = 0;
        void Awake() {
            webTexture = this.GetComponent<RawImage>();
        }

        /// <summary>
        /// tex must have a nonzero width. The width is fixed at BaseWidth, and the height keeps the
        /// aspect ratio using integer division: a 400x300 image gives 800x600, and a 300x200 image
        /// gives 800x533.
        /// </summary>
        public void SetWebData(Texture2D tex, string clickUrl) {
            if (webTexture == null) {
                webTexture = this.GetComponent<RawImage>();
            }

            var w = tex.width;
            var h = tex.height;
            webTexture.GetComponent<RectTransform>().sizeDelta = new Vector2(BaseWidth, BaseWidth * h / w);
            webTexture.texture = tex;

            pUrl = clickUrl;
        }

        // 响应点击操作
        public void OnPointerClick(PointerEventData eventData) {
            var t = Time.time;
            // 防止0.5秒内重复点击
            if (t - lastTime < clickInterval) return;
            // The time is stored before the checks below, so a click ignored for having no link or
            // not being clickable still starts a new half-second window.
            lastTime = t;

            
            if (string.IsNullOrEmpty(pUrl) || !IsClickable) {
                Debug.LogFormat("Open http Url OnPointerClick, args:pUrl->{0}, IsClickable->{1}", pUrl, IsClickable);
                return;
            }

            // Only web, store and weixin schemes are opened, compared case-insensitively. Any
            // other link is ignored.
            var lowerUrl = pUrl.ToLower();
            if (lowerUrl.StartsWith("http://") || lowerUrl.StartsWith("https://")
                                             || lowerUrl.StartsWith("market://")
                                             || lowerUrl.StartsWith("itms-apps://")
                                             || lowerUrl.StartsWith("itms://")
            ) {
                SimpleWebview.openHPLink(pUrl);
            } else if (lowerUrl.StartsWith("weixin://")) {
                SimpleWebview.openHPLink(pUrl);
            }
        }

        public void HttpFetch(SimpleWebview.WebAdInfo.AdItem item) {
            // The button's own object travels with the request and comes back as parent, so the
            // texture lands on this button. The button is activated only when the image arrives,
            // and a failed download leaves it hidden.
            WelletecAdAdc.HTTPFetchTexture(this.gameObject, item.Image, (parent, texture) => {
                try {
                    if (parent != null) {
                        parent.SetActive(true);
                        parent.GetComponent<GViewButton>().SetWebData(texture, item.Link);
                    }
                } catch (System.Exception) {
                }
            }, (err) => { });
        }
    }

    public class SimpleWebview : MonoBehaviour {
        [Header("WebViewUrl")]
        public string Url;

        [Header("UI Items")]
        public Text TitleText;
        public Button CloseButton;
        public Text CloseButtonText;
        public Text ContentText;
        public Transform WebViewPanel;
        public Canvas WebviewCanvas;
        public Camera WebviewCamera;
        public Transform LoadingIndicator;
        public GViewButton ItemSample;
        public Transform ItemContents;
        public Text CountDownText;

        public const int CurrentVersionCode = 2;

        /// <summary>
        /// Gates the close handler. It is false while the panel is appearing and becomes true once
        /// coroShowWebview has waited.
        /// </summary>
        bool isClickable = false;
        System.Action onCloseEvent;

        [System.Serializable]
        public class WebAdInfo {
            [System.Serializable]
            public class AdItem {
                public string Link;
                public string Image;
            }

            public List<AdItem> Items = new List<AdItem>();
            public string Layout = "layout_normal";
            public string cfg_show_rate = "0";
            public string inst_interval = "180";
        }

        List<GViewButton> viewButtons = new List<GViewButton>();
        /// <summary>
        /// The canvas starts fully transparent, and the texts are set for the system language
        /// before anything is shown.
        /// </summary>
        private void Awake() {
            this.CloseButton.onClick.AddListener(OnCloseButton_Clicked);
            var canvasGroup = WebviewCanvas.GetComponent<CanvasGroup>();
            canvasGroup.alpha = 0;

            OnLocalize();
        }

        public void SetOnCloseListener(System.Action closeEvent) {
            this.onCloseEvent = closeEvent;
        }

        /// <summary>
        /// Together with isClickable, makes the close run at most once, even if the button, the
        /// countdown and a failed load all reach it.
        /// </summary>
        private bool isClicked = false;
        void OnCloseButton_Clicked() {
            if (this.isClickable && !isClicked) {
                isClicked = true;
                if (onCloseEvent != null) {
                    onCloseEvent();
                }
                
                this.isClickable = false;
                if (this.transform != null) {
                    // DestroyImmediate removes the panel and the root it was shown under within the
                    // same call, so nothing of it remains after the close callback.
                    UnityEngine.Object.DestroyImmediate(this.transform.root.gameObject);
                }
            }
        }

        /// <summary>
        /// Builds the ad query from the platform argument rather than Application.platform. Any
        /// platform but iOS is sent as android, and the version code is sent as v.
        /// </summary>
        public static void ShowWebviewInformation(string packageName, string channelName, RuntimePlatform platform, System.Action onClose) {
            var platformName = "android";

            if (platform == RuntimePlatform.Android) {
                platformName = "android";
            } else if (platform == RuntimePlatform.IPhonePlayer) {
                platformName = "ios";
            }
            ShowWebviewInformation(string.Format("https://www.gamead.example/ads/?p={0}&b={1}&f=json&v={2}&c={3}", platformName, packageName, CurrentVersionCode, channelName), onClose);
        }

        /// <summary>
        /// If the config cannot be parsed, the default conf is kept, which allows showing. A config
        /// with IsShowable false skips the panel and calls onClose at once, so onClose must not be
        /// null.
        /// </summary>
        static void ShowWebviewInformation(string url, System.Action onClose) {
            var confName = "welletec_game_ad.json";
            var confStr = GWCoreUtils.ReadTextFileFromAssets(confName);
            var conf = new WelletecGameAdConf();
            try {
                var parsedConf = FrameworkUtils.JsonDeserialize<WelletecGameAdConf>(confStr);
                if (parsedConf != null) {
                    conf = parsedConf;
                }
            }
            catch (System.Exception) {
                
            }

            if (!conf.IsShowable) {
                onClose();
                return;
            }


            var isLandscape = IsLandscape();
            
            // This root is kept across scene loads, and it is what OnCloseButton_Clicked destroys
            // through transform.root.
            var wnd = new GameObject("GWWebviewInformation");
            UnityEngine.Object.DontDestroyOnLoad(wnd);
            wnd.transform.position = Vector3.zero;
            var subPath = "GWWebview/WebviewPanel";

            // The prefab path becomes GWWebview/WebviewPanel_landscape when the screen is wider
            // than tall, and GWWebview/WebviewPanel_portrait otherwise.
            if (isLandscape) {
                subPath = subPath + "_landscape";
            } else {
                subPath = subPath + "_portrait";
            }

            var go = Instantiate(Resources.Load(subPath) as GameObject, wnd.transform, false);
            // The listener is set before ShowWebview because ShowWebview can close the panel at
            // once when offline.
            go.GetComponent<SimpleWebview>().SetOnCloseListener(onClose);
            
            go.GetComponent<SimpleWebview>().ShowWebview(url, isLandscape);
        }

        public static void TestWebviewInformation() {
            var url = "https://www.gamead.example/ads/?p=ios&b=com.android.test&f=json&v=2&c=welletec8";
            ShowWebviewInformation(url, () => {
            });
        }

        /// <summary>
        /// A failed request and a response that yields no items both end in onFail, which gets no
        /// reason.
        /// </summary>
        public void TryReachUrl(string url, Action onSuccess, Action onFail) {
            WelletecAdAdc.HTTPReqJson(url, (msg) => {
                tryParseData(msg, onSuccess, onFail);
            }, (s) => {
                onFail();
            });
        }

        /// <summary>
        /// Each item gets an inactive clone of ItemSample under ItemContents, named after its link,
        /// and starts its image download. onSuccess is called right away without waiting for the
        /// images. Zero items, or any exception while parsing or cloning, falls through to onFail.
        /// </summary>
        void tryParseData(string msg, Action onSuccess, Action onFail) {
            try {
                var adInfo = WelletecAdMsgParser.ParseJson(msg);

                if (adInfo.Items.Count > 0) {
                    for (int i = 0; i < adInfo.Items.Count; i++) {
                        var adItem = adInfo.Items[i];
                        var item = UnityEngine.Object.Instantiate(ItemSample, ItemContents, false);
                        item.name = "[WebBtn]" + adItem.Link;
                        item.gameObject.SetActive(false);
                        item.HttpFetch(adItem);
                        viewButtons.Add(item);
                    }
                    onSuccess();
                    return;
                }
            } catch (System.Exception exc) {
                Debug.LogError(exc.Message);
            }
            onFail();
        }

        #region [Public Methods]
        public void ShowWebview(string pUrl, bool isLandScape) {
            // Old buttons are removed first so a repeated call does not pile up items.
            RemoveChildren();
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                Debug.LogError("Application NetworkReachability.NotReachable " + pUrl + " skip loading");
                // isClickable is set so OnCloseButton_Clicked passes its guard, closes the panel
                // at once and calls the close listener.
                this.isClickable = true;

                OnCloseButton_Clicked();
                return;
            }

            TryReachUrl(pUrl, () => {
                // Closing stays disabled while the dialog animation starts, until coroShowWebview
                // enables it.
                isClickable = false;

                this.Url = pUrl;

                var canvasGroup = WebviewCanvas.GetComponent<CanvasGroup>();

                canvasGroup.alpha = 0;
                WebviewCanvas.GetComponent<Animator>().SetBool("createDialog", true);

                StartCoroutine(coroShowWebview(Url, isLandScape));
                ContentText.text = string.Empty;
            }, () => {
                Debug.LogError("Url is not reachable " + pUrl + " skip loading");
                this.isClickable = true;

                OnCloseButton_Clicked();
            });
        }

        /// <summary>
        /// After 0.2 seconds the close button and every ad button created so far become clickable,
        /// and then the countdown runs.
        /// </summary>
        IEnumerator coroShowWebview(string url, bool isLandscape) {
            yield return new WaitForSeconds(0.2f);
            this.isClickable = true;
            foreach (var button in viewButtons) {
                button.IsClickable = true;
            }

            yield return selfClose();
        }


        IEnumerator selfClose() {
            // Shows 5, 4, 3, 2, 1 and 0 for one second each, so the panel closes itself about six
            // seconds after it becomes clickable.
            for (var secondsLeft = 5; secondsLeft >= 0; secondsLeft--) {
                CountDownText.text = secondsLeft.ToString();
                yield return new WaitForSeconds(1);
            }

            CountDownText.text = "0";

            if (isClickable) {
                OnCloseButton_Clicked();
            }
        }

        void OnLocalize() {

            // Chooses title and close-button texts for Simplified, Traditional and generic Chinese
            // and for Japanese, and English for any other language.
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
                TitleText.text = "游戏推荐";
                CloseButtonText.text = "关闭";
            } else if (Application.systemLanguage == SystemLanguage.ChineseTraditional) {
                TitleText.text = "遊戲推荐";
                CloseButtonText.text = "關閉";
            } else if (Application.systemLanguage == SystemLanguage.Chinese) {
                TitleText.text = "游戏推荐";
                CloseButtonText.text = "关闭";
            } else if (Application.systemLanguage == SystemLanguage.Japanese) {
                TitleText.text = "おすすめ人気ゲーム";
                CloseButtonText.text = "閉じる";
            } else {
                TitleText.text = "Recommended\nGames";
                CloseButtonText.text = "Close";
            }
        }
        #endregion
        #region [MISCS]
        /// <summary>
        /// Every platform other than Android, including the editor, is reported as ios, unlike the
        /// URL builders, which default to android.
        /// </summary>
        public static string GetRuntimePlatform()
        {
            if (Application.platform == RuntimePlatform.Android)
                return "android";
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                return "ios";

            return "ios";
        }

        /// <summary>
        /// 打开Url
        /// </summary>
        /// <param name="url"></param>
        public static void openHPLink(string url)
        {
            // In the editor and on iOS the URL opens directly; on Android it goes through the Java
            // class.
            if (Application.isEditor || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL(url);
                return;
            }
            // Elsewhere the link is handed to a static OpenHpLink method of a Java class. If that
            // call throws, the error is logged and nothing opens.
            try {
                AndroidJavaClass cls = new AndroidJavaClass ("com.norriria.gameworks_payment_java.Elysium");
                cls.CallStatic("OpenHpLink", url);
            }
            catch (System.Exception exc)
            {
                Debug.Log("[SimpleWebview] openHPLink: call method error.");
                Debug.LogError(exc.StackTrace);
            }
        }
        #endregion

        #region [Extension Methods]
        void RemoveChildren() {
            this.viewButtons.Clear();
            // Destroy takes effect at the end of the frame, so childCount and the child indexes
            // stay stable while the loop runs.
            for (var i = 0; i < this.ItemContents.childCount; i++) {
                UnityEngine.Object.Destroy(this.ItemContents.GetChild(i).gameObject);
            }
        }
        #endregion
        public static bool IsLandscape() {
            return Screen.height < Screen.width;
        }

        public class WelletecGameAdConf {
            public bool IsShowable = true;
        }
    }

    /// <summary>
    /// ParseJson handles the JSON form of the ad response, and ParseHtml reads ad items out of
    /// anchor tags in HTML.
    /// </summary>
    class WelletecAdMsgParser {
        public static string partten = "<a (?<link>.*?)>(?<imgur>.*?)</a>";
        public static string parttenLink = "href=\"(?<link>.*?)\"";
        public static string parttenImgur = "src=\"(?<imgur>.*?)\">";
        public static SimpleWebview.WebAdInfo ParseJson(string msg) {
            var ret = new SimpleWebview.WebAdInfo();
            // A message not starting with a brace returns an empty WebAdInfo with no items, which
            // tryParseData treats as a failure.
            if (msg.StartsWith("{")) {
                ret = FrameworkUtils.JsonDeserialize<SimpleWebview.WebAdInfo>(msg);
            }
            return ret;
        }

        public static SimpleWebview.WebAdInfo ParseHtml(string msg) {
            var ret = new SimpleWebview.WebAdInfo();
            // Line breaks are removed because the dot in the patterns does not match a newline, so
            // tags split across lines would otherwise be missed.
            msg = msg.Replace("\r", string.Empty);
            msg = msg.Replace("\n", string.Empty);

            // Each lazily matched anchor yields its attributes as link and its inner HTML as
            // imgur. For <a href="/g"><img src="/i.png"></a> the href is /g and the src is /i.png.
            // The src pattern needs the closing quote to be followed directly by >.
            for (var m = System.Text.RegularExpressions.Regex.Match(msg, partten); m.Success; m = m.NextMatch()) {
                var link = m.Groups["link"].Value;
                var hrefMatch = System.Text.RegularExpressions.Regex.Match(link, parttenLink);
                var href = hrefMatch.Groups["link"].Value;

                var imgur = m.Groups["imgur"].Value;
                var srcMatch = System.Text.RegularExpressions.Regex.Match(imgur, parttenImgur);
                var src = srcMatch.Groups["imgur"].Value;
                // Anchors missing an href or src are skipped, and the src path is appended to the
                // ad host to form the image address.
                if (!string.IsNullOrEmpty(href) && !string.IsNullOrEmpty(src)) {
                    var adItem = new SimpleWebview.WebAdInfo.AdItem();
                    adItem.Link = href;
                    adItem.Image = "https://www.gamead.example" + src;
                    ret.Items.Add(adItem);
                }

            }

            return ret;
        }
    }
}
