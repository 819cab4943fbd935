// Stand-in for the maker's native ad SDK (GWADSDK). It shows nothing: a banner is only logged,
// and each full-screen ad is reported as shown and closed through its success callback. Around
// it, as the native side does, it tells the game by name (UnitySendMessage): SEND_GAME_PAUSE /
// SEND_GAME_LIVE to the ad manager's object that holds GameworksGWADSDKAndroid, and the ad events
// to the "VideoScript" object. The first frame after the call opens the ad, the next closes it.
// With no network (internetReachability) no ad loads: the fail callback comes on the next frame.
using System;
using UnityEngine;

public class GWADSDK
{
    public enum GWADBannerGravity { BOTTOM, TOP }

    const string GameReceiver = "GameworksAdMgr";
    const string EventReceiver = "VideoScript";

    static readonly GWADSDK instance = new GWADSDK();
    public static GWADSDK Instance { get { return instance; } }

    public void Initialize()
    {
        Debug.Log("[GWADSDK] initialized");
    }

    public void SetBannerLayoutGravity(GWADBannerGravity gravity)
    {
        Debug.Log("[GWADSDK] banner gravity " + gravity);
    }

    public void ShowBannerAd()
    {
        Debug.Log("[GWADSDK] banner shown");
    }

    public void HideBannerAd()
    {
        Debug.Log("[GWADSDK] banner hidden");
    }

    public void ShowInterstitialAd(Action successCallback, Action failCallback)
    {
        Debug.Log("[GWADSDK] interstitial");
        Show(new[] { "InterstitialAdOpenedEvent", "InterstitialAdShowSucceededEvent" },
            new[] { "InterstitialAdClosedEvent" }, successCallback, failCallback);
    }

    public void ShowVideoAd(Action successCallback, Action failCallback)
    {
        Debug.Log("[GWADSDK] video");
        Show(new[] { "RewardedVideoAdOpenedEvent", "RewardedVideoAdStartedEvent" },
            new[] { "RewardedVideoAdEndedEvent", "RewardedVideoAdClosedEvent" }, successCallback, failCallback);
    }

    static void Show(string[] openEvents, string[] closeEvents, Action successCallback, Action failCallback)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            AndroidMessageLoop.Post(() => { if (failCallback != null) failCallback(); });
            return;
        }
        AndroidMessageLoop.Post(() =>
        {
            AndroidMessageLoop.Deliver(GameReceiver, "SEND_GAME_PAUSE", "");
            foreach (string e in openEvents) AndroidMessageLoop.Deliver(EventReceiver, e, "");
            AndroidMessageLoop.Post(() =>
            {
                foreach (string e in closeEvents) AndroidMessageLoop.Deliver(EventReceiver, e, "");
                if (successCallback != null) successCallback();
                AndroidMessageLoop.Deliver(GameReceiver, "SEND_GAME_LIVE", "");
            });
        });
    }
}
