using System;
using System.IO;
using System.Linq;
using System.Reflection;
using com.norriria.gameworks;
using UnityEngine;
using Xunit;

public class SdkTests : LogTest
{
    [Fact]
    public void TrackerReadsTdConfAndRecordsAdAndPurchaseEvents()
    {
        GameworksSystem.InitAllSystem();
        Assert.Contains("[TalkingData] session app= channel=dornerex", Log);
        GameworksTrackerTemplate td = SingletonMono<GameworksTrackerMgr>.Instance.GetPlugin();
        td.OnRecordAdEvent(ADAnalyticsType.VIDEO, false);
        Assert.Contains("[TalkingData] event adevent video {ad_video_show_fail=1}", Log);
        td.OnRecordPurchaseSuccess("o0", "item120", 1f, "CNY", "alipay");
        td.OnRecordPurchaseRequest("o1", "item120", 9.99f, "CNY", "alipay");
        td.OnRecordPurchaseSuccess("o1", "item120", 9.99f, "CNY", "alipay");
        string user = "android" + GWCoreUtils.GetDeviceCRC();
        Assert.Contains("[TalkingData] place order " + user + " o1 999 CNY [item120/iap/item120 999x1]", Log);
        Assert.Contains("[TalkingData] order paid " + user + " alipay o1 999", Log);
        Assert.Equal(1, Count("order paid"));
        td.SetChargeRecordEnabled(false);
        td.OnRecordPurchaseRequest("o2", "item120", 1f, "CNY", "alipay");
        Assert.DoesNotContain("o2", Log);
    }

    [Fact]
    public void NativeShareWritesTheScreenshotAndSharesIt()
    {
        SingletonMono<GameworksNativeShare>.Instance.ShareScreenShot("title", "text", GameConsts.GAME_INFO_URL);
        EngineHost.RunSeconds(0.5f);
        string image = Application.persistentDataPath + "/datas/screencapture.jpg";
        Assert.True(File.Exists(image));
        Assert.Contains("[GWCoreUtils] share: title | text | https://www.games-portal.example/ | " + image, Log);
    }

    static void Launch(int launchesBefore)
    {
        EngineHost.Reset();
        GameScene.ResetStatics();
        Panel();
        XPlayerPrefs.SetInt("APPSTART_TIMES", launchesBefore);
        new GameObject("WelletecRec").AddComponent<WelletecRec>();
        EngineHost.RunSeconds(2.2f);
    }

    [Fact]
    public void RatePromptOnLaunchesFourToSevenAndRefocusSeen()
    {
        Launch(3);
        Assert.Equal(4, XPlayerPrefs.GetInt("APPSTART_TIMES", 0));
        Assert.Contains("OpenURL: market://details?id=com.example.snowfieldescape", Log);
        EngineHost.Focus(false);
        EngineHost.Focus(true);
        EngineHost.Focus(false);
        EngineHost.Focus(true);
        Assert.Equal(1, Count(Environment.NewLine + "OnGameRefocused"));

        Launch(7);
        Assert.Equal(8, XPlayerPrefs.GetInt("APPSTART_TIMES", 0));
        Launch(100);
        Assert.Equal(100, XPlayerPrefs.GetInt("APPSTART_TIMES", 0));
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        Launch(5);
        Assert.Equal(5, XPlayerPrefs.GetInt("APPSTART_TIMES", 0));
        Assert.Equal(1, Count("OpenURL: market://"));
    }

    [Fact]
    public void LinksAreTheAndroidPagesAndScreensOpenThem()
    {
        Initializer.platformMode = Initializer.PlatformMode.iOS;
        foreach (MethodInfo m in typeof(URL).GetMethods(BindingFlags.Public | BindingFlags.Static))
            Assert.DoesNotContain("itunes", (string)m.Invoke(null, null));
        var clear = new GameObject("CanvasClear").AddComponent<ClearManager>();
        clear.OnClickButtonReview();
        clear.OnClickButtonTwitter();
        clear.OnClickBanner();
        var title = new GameObject("Canvas").AddComponent<TitleManager>();
        title.OnClickOtherApp();
        title.OnClickPrivacyPolicy();
        Assert.Equal(new[] { URL.GetStoreURL(), URL.GetTwitterURL(), URL.HelpTheCat1URL(), URL.OtherAppURL(), URL.PrivacyPolicyURL() },
            Log.Split(Environment.NewLine).Where(l => l.StartsWith("OpenURL: ")).Select(l => l.Substring(9)));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCat" + Environment.NewLine, Log);
    }
}
