/*
 * Wraps the banner, interstitial and rewarded video calls of GameworksAdMgr behind one game-facing
 * singleton that honours a saved ad-removal flag. Init reads the "gw_ad_remove" pref. Only when
 * ads are not removed does it mark itself initialised, initialise GameworksAdMgr and call
 * RequestAds, which fetches remote ad settings and requests each ad kind. The Show methods check
 * the cached flag before going to the plugins, and report shown ads to GameworksTrackerMgr.
 * FetchAdConfig saves a remote interstitial interval to the "inst_interval" pref, and
 * CheckInterstitialTime reads that pref on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;
using com.norriria.gameworks.plugin;
using com.norriria.gameworks.webview;

public class GameAdManager : SingletonMono<GameAdManager>
{
    /// <summary>
    /// Set only by Init, and only when ads are not removed; RequestAds and ShowInterstitial return
    /// early while it is false.
    /// </summary>
    bool isInit = false;
    bool isAdRemoved = false;

    public static int inst_count;

    /// <summary>
    /// Starts at 5 and is replaced by a positive remote cfg_show_rate in FetchAdConfig; callers
    /// read it through InstCounter.
    /// </summary>
    private static int mDefaultInstCounter = 5;

    static int inst_interval = 180;
    /// <summary>
    /// Unscaled time of the last interstitial slot granted by CheckInterstitialTime. Because it
    /// starts at 0, the first slot opens only once the app has run longer than the interval.
    /// </summary>
    float mTimeLock = 0;

    /// <summary>
    /// 查询是否去广告
    /// </summary>
    /// <returns></returns>
    public bool IsAdRemoved()
    {
        int result = XPlayerPrefs.GetInt("gw_ad_remove", 0);
        isAdRemoved = result == 1;
        return isAdRemoved;
    }

    public void Init()
    {
        int result = XPlayerPrefs.GetInt("gw_ad_remove", 0);
        isAdRemoved = result == 1;
        // Returning here leaves isInit false, so later RequestAds calls log an error and
        // ShowInterstitial returns without showing anything.
        if(isAdRemoved)
        {
            return;
        }
        Debug.Log("GameAdManager init");

        isInit = true;

        SingletonMono<GameworksAdMgr>.Instance.Init();

        this.RequestAds();
    }

    public void SetAdRemove(bool removed)
    {
        XPlayerPrefs.SetInt("gw_ad_remove", removed ? 1 : 0);
        XPlayerPrefs.Save();
        isAdRemoved = removed;
    }

    public static int InstCounter{get {return mDefaultInstCounter;}}


    public void RequestAds()
    {
        if(!isInit)
        {
            Debug.LogError("GameAdManager is not init, return");
            return;
        }
        if(isAdRemoved)
        {
            return;
        }

        FetchAdConfig();

        Debug.Log("GameAdManager RequestAds");

        // Anchors a 320 by 50 banner at the bottom; the Android plugin passes on only the gravity.
        SingletonMono<GameworksAdMgr>.Instance.GetBannerPlugin().SetBannerLayout(GameworksAdBannerGravity.BOTTOM, 320, 50);
        SingletonMono<GameworksAdMgr>.Instance.GetBannerPlugin().RequestBanner();
        SingletonMono<GameworksAdMgr>.Instance.GetInstPlugin().RequestInterstitial();
        SingletonMono<GameworksAdMgr>.Instance.GetRewardPlugin().RequestReward();
    }

    public void ShowBanner()
    {
        // Checks only the removal flag, not isInit.
        if(isAdRemoved)
        {
            return;
        }
        Debug.Log("[GameAdManager]Show Banner ad");
        SingletonMono<GameworksAdMgr>.Instance.GetBannerPlugin().ShowBanner();

        SingletonMono<GameworksTrackerMgr>.Instance.GetPlugin().OnRecordAdEvent(ADAnalyticsType.BANNER, true);
    }

    public void RemoveBanner()
    {
        Debug.Log("[GameAdManager]Remove Banner ad");
        SingletonMono<GameworksAdMgr>.Instance.GetBannerPlugin().HideBanner();
    }

    public void HideBannerForSeconds(int seconds)
    {
        if(isAdRemoved)
        {
            return;
        }
        Debug.Log("Hide Banner ad");
        StartCoroutine(doHide(seconds));
    }

    /// <summary>
    /// Waits one frame, hides the banner, then waits the given seconds plus one more before showing
    /// it again. With seconds = 5, the banner returns about 6 seconds after the hide.
    /// </summary>
    IEnumerator doHide(int seconds)
    {
        yield return null;
        SingletonMono<GameworksAdMgr>.Instance.GetBannerPlugin().HideBanner();
        yield return new WaitForSeconds(seconds);
        yield return new WaitForSeconds(1);
        SingletonMono<GameworksAdMgr>.Instance.GetBannerPlugin().ShowBanner();
    }

    public void ShowInterstitial()
    {
        if(!isInit)
        {
            Debug.Log("GameAdManager is not init, return");
            return;
        }
        if(isAdRemoved)
        {
            return;
        }
        Debug.Log("Show Interstitial ad");

        // Only the success callback records the INST analytics event; the fail callback does
        // nothing.
        SingletonMono<GameworksAdMgr>.Instance.GetInstPlugin().ShowInterstitial((()=>{
            SingletonMono<GameworksTrackerMgr>.Instance.GetPlugin().OnRecordAdEvent(ADAnalyticsType.INST, true);
        }), (()=>{}));

    }

    public bool CheckInterstitialTime()
    {
        // This local hides the static inst_interval and comes from the pref, defaulting to 60
        // seconds. With 60, a call at t = 30 returns false. A call at t = 61 returns true and sets
        // mTimeLock to 61, so the next true comes only after t = 121.
        int inst_interval = XPlayerPrefs.GetInt("inst_interval", 60);
        float t = Time.unscaledTime;
        if(t - mTimeLock > inst_interval)
        {
            mTimeLock = t;
            return true;
        }
        return false;
    }

    public void ShowVideo(Action tempSuccessAction, Action failAction)
    {
        // The reward is followed by the portrait reset, with or without an ad.
        Action successAction = (()=>{
            tempSuccessAction();
            Screen.orientation = ScreenOrientation.Portrait;
        });
        // With ads removed, the reward is granted at once without showing anything.
        if(isAdRemoved)
        {
            Debug.Log("video ad is removed, pass");
            successAction();
            return;
        }
        Debug.Log("Show video ad");

        // Both the editor stub and the Android plugin report true here, so the else branch runs
        // only for a plugin that reports otherwise.
        if(SingletonMono<GameworksAdMgr>.Instance.GetRewardPlugin().IsVideoAdAvaliable())
        {
            SingletonMono<GameworksAdMgr>.Instance.GetRewardPlugin().ShowRewardAd((()=>{
                SingletonMono<GameworksTrackerMgr>.Instance.GetPlugin().OnRecordAdEvent(ADAnalyticsType.VIDEO, true);

                successAction();
            }) , (()=>{
                Dictionary<string, object> m_AnalyticsData = new Dictionary<string, object>();
                m_AnalyticsData.Add("ad_video_show_fail", 1);

                failAction();
            }));
        }
        else
        {
            GWCoreUtils.ShowAlertDialog("网络错误", "暂时无法显示广告，请稍后重试");
            failAction();
        }
    }

    public bool getRewardOK(){
        return SingletonMono<GameworksAdMgr>.Instance.GetRewardPlugin().IsVideoAdAvaliable();
    }

    private void FetchAdConfig()
    {
        string channelID = SingletonMono<GameworksTrackerMgr>.Instance.GetChannelID();
        string bundleName = GameConsts.BUNDLE_ID;
        WelletecAdAdc.FetchWelletecAdcInfo(bundleName, channelID, (SimpleWebview.WebAdInfo info) => {
            if (info != null) {
                int cfg_show_rate = -1;
                int inst_interval = -1;

                // TryParse sets its output to 0 on failure, overwriting the -1, so a missing or
                // non-numeric value is skipped by the checks below. For example, "3" and "abc"
                // give rate 3 and interval 0, which updates only mDefaultInstCounter.
                Int32.TryParse(info.cfg_show_rate, out cfg_show_rate);
                Int32.TryParse(info.inst_interval, out inst_interval);

                if (cfg_show_rate > 0) {

                    Debug.LogFormat("[FetchAdConfig] fetch adc info, inst count :{0}, inst interval :{1}, bundleID:{2}, channelID:{3}",
                                            cfg_show_rate,
                                            inst_interval,
                                            bundleName,
                                            channelID);
                    mDefaultInstCounter = cfg_show_rate;
                }

                if(inst_interval > 0)
                {
                    // Storing the value in the pref keeps it across runs and lets
                    // CheckInterstitialTime pick it up on its next call.
                    XPlayerPrefs.SetInt("inst_interval", inst_interval);

                    GameAdManager.inst_interval = inst_interval;
                }
            }
        }, (string err) => {
            Debug.LogErrorFormat("[FetchAdConfig] ERROR {0}", err);
        });
    }
}
