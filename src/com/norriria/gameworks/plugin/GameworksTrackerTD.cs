/*
 * Sends game analytics through TalkingDataPlugin from a Unity component. Start calls Init, which
 * on an Android device, but not in the editor, reads TDConf.json into a QTDConfig once, starts the
 * session with its IDs and registers an anonymous user. The user ID and the orders cached by
 * OnRecordPurchaseRequest are state that later purchase calls read. Purchase hooks act only on
 * Android or iPhone devices while charge recording is enabled; ad events are sent on any platform.
 */
using System.Collections.Generic;
using UnityEngine;
using Norriria.MiBoSDK;
namespace com.norriria.gameworks.plugin
{
    public class GameworksTrackerTD : GameworksTrackerTemplate
    {
        private bool m_bInitialized = false;
        private bool enableChargeRecord = true;
        /// <summary>
        /// Stays "0" until RecordUser runs; on iPhone Init returns early, so purchase events there
        /// carry this value unless RecordUser is called directly.
        /// </summary>
        private string userId = "0";
        QTDConfig mConfig;

        /// <summary>
        /// Maps an order ID to the order built at request time, so a later success call reports
        /// that same order object; a repeated order ID replaces the earlier entry.
        /// </summary>
        private Dictionary<string, TalkingDataOrder> orderCache = new Dictionary<string, TalkingDataOrder>();

        void Start()
        {
            Init();
        }

        public override string GetChannelID()
        {
            // mConfig is set only by InitAndroid on an Android device, so elsewhere the fallback
            // is returned; if the config text failed to load, this returns null.
            if (mConfig != null)
            {
                return mConfig.Config.AnalyticsChannelID;
            }
            return "dornerex";
        }
        void OnDestroy()
        {
            if (Application.isEditor || Application.platform != RuntimePlatform.Android)
            {
                return;
            }
        }

        public override void Init()
        {
            InitAndroid();
        }

        public override void SetChargeRecordEnabled(bool value)
        {
            enableChargeRecord = value;
        }
        public override void RecordUser()
        {
            RecordUser_Android();
        }
        public override void RecordServer(string subChannelID)
        {
            RecordServer_Android(subChannelID);
        }
        public override void OnRecordAdEvent(ADAnalyticsType adType, bool isSuccess)
        {
            switch (adType)
            {
                case ADAnalyticsType.BANNER:
                    Dictionary<string, object> paramAdBanner = new Dictionary<string, object>();
                    paramAdBanner.Add("ad_banner_show_success", isSuccess ? 1 : 0);
                    TalkingDataPlugin.TrackEventWithParameters("adevent", "banner", paramAdBanner);
                    break;

                case ADAnalyticsType.INST:
                    Dictionary<string, object> paramAdInterstitial = new Dictionary<string, object>();
                    paramAdInterstitial.Add("ad_inst_show_success", isSuccess ? 1 : 0);
                    TalkingDataPlugin.TrackEventWithParameters("adevent", "inst", paramAdInterstitial);
                    break;

                case ADAnalyticsType.VIDEO:
                    Dictionary<string, object> paramAdVideo = new Dictionary<string, object>();
                    // Banner and interstitial send one key with 1 or 0, but video uses a separate
                    // key for each outcome with value 1, e.g. a failed video sends
                    // ad_video_show_fail = 1.
                    if (isSuccess) { paramAdVideo.Add("ad_video_show_success", 1); }
                    else { paramAdVideo.Add("ad_video_show_fail", 1); }
                    TalkingDataPlugin.TrackEventWithParameters("adevent", "video", paramAdVideo);
                    break;
            }
        }

        #region [Android]
        private void InitAndroid()
        {
            if (m_bInitialized)
            {
                return;
            }
            if (Application.isEditor || Application.platform != RuntimePlatform.Android)
            {
                return;
            }
            // Set only after the platform check, so in the editor or on other platforms mConfig
            // stays null.
            m_bInitialized = true;
            mConfig = new QTDConfig();
            string json = GWCoreUtils.ReadTextFileFromAssets("TDConf.json");
            mConfig.ReadConfig(json);
            // The config must be read first because the session is started with its IDs; user
            // registration follows the session start.
            TalkingDataPlugin.SessionStarted(mConfig.Config.AnalyticsAppID, mConfig.Config.AnalyticsChannelID);
            RecordUser();
            RecordServer(mConfig.Config.AnalyticsChannelID);
        }
        private void RecordUser_Android()
        {
            // The ID joins the prefix android with the device CRC and is kept in userId for the
            // purchase calls.
            userId = "android" + GWCoreUtils.GetDeviceCRC();
            TalkingDataPlugin.OnRegister(userId, TalkingDataAccountType.ANONYMOUS, "anonymous");
        }
        private void RecordServer_Android(string subChannelID)
        {

        }
        #endregion

        #region [Charge]
        public override void OnRecordPurchaseRequest(string orderId, string productId, float price, string currencyType, string paymentMethod)
        {
            if (!enableChargeRecord) return;
            if (Application.isEditor || (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)) return;
            // Price arrives in main currency units and is converted to hundredths with rounding,
            // e.g. 6.99 becomes 699; the same value serves as the order total and the single
            // item's price.
            int vPrice2Fen = Mathf.RoundToInt(price * 100.0f);//传入1为1分钱，数据永远乘以100
            TalkingDataOrder order = TalkingDataOrder.CreateOrder(orderId, vPrice2Fen, currencyType);
            order.AddItem(productId, "iap", productId, vPrice2Fen, 1);
            orderCache[orderId] = order;
            TalkingDataPlugin.OnPlaceOrder(userId, order);
            Debug.LogWarning("TD::OnRecordPurchaseRequest()");
        }
        public override void OnRecordPurchaseSuccess(string orderId, string productId, float price, string currencyType, string paymentMethod)
        {
            if (!enableChargeRecord) return;
            if (Application.isEditor || (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)) return;

            // A success without a matching earlier request in this instance is only logged, not
            // reported.
            if (orderCache.ContainsKey(orderId))
            {
                TalkingDataPlugin.OnOrderPaySucc(userId, paymentMethod, orderCache[orderId]);
            }
            Debug.LogWarning("TD::OnRecordPurchaseSuccsee()");
        }
        public override void OnRecordPurchaseFail(string orderId, string productId)
        {
            if (!enableChargeRecord) return;
            if (Application.isEditor || (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)) return;

            Debug.LogWarning("TD::OnRecordPurchaseFail()");
        }

        public override void OnRecordPurchaseSuccessOnly(string orderId, string productId, float price, string currencyType, string paymentMethod)
        {
            if (!enableChargeRecord) return;
            if (Application.isEditor || (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)) return;
            Debug.LogWarning("TD::OnRecordPurchaseSuccessOnly()");
        }
        #endregion

    }

}
