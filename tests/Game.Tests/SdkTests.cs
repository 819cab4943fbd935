/*
 * Exercises the analytics tracker, native screenshot sharing and the launch-counted rate prompt
 * through the simulated engine, then asserts on the text the game logs while GameScene.Logged runs
 * each callback. Launch makes every call look like a fresh app start on the same saved prefs. It
 * seeds the launch counter and builds the launch component. It then runs long enough for the
 * component's delayed checks to fire. The rate-prompt test joins the logs of several launches, so
 * its final prompt count spans all of them.
 */
using System;
using System.IO;
using com.norriria.gameworks;
using UnityEngine;
using Xunit;

public class SdkTests : NetworkTest
{
    [Fact]
    public void TrackerReadsTdConfAndRecordsAdAndPurchaseEvents()
    {
        string log = GameScene.Logged(() =>
        {
            GameworksSystem.InitAllSystem();
            GameworksTrackerTemplate td = SingletonMono<GameworksTrackerMgr>.Instance.GetPlugin();
            // A failed video ad (false) is expected to show up as a show-fail count of 1 under the
            // ad event.
            td.OnRecordAdEvent(ADAnalyticsType.VIDEO, false);
            // A success for o0 with no request before it; the later count of exactly one "order
            // paid" shows it produces no paid entry.
            td.OnRecordPurchaseSuccess("o0", "item120", 1f, "CNY", "alipay");
            td.OnRecordPurchaseRequest("o1", "item120", 9.99f, "CNY", "alipay");
            td.OnRecordPurchaseSuccess("o1", "item120", 9.99f, "CNY", "alipay");
            // With charge recording off, the o2 request must leave no trace in the log at all.
            td.SetChargeRecordEnabled(false);
            td.OnRecordPurchaseRequest("o2", "item120", 1f, "CNY", "alipay");
        });
        Assert.Contains("[TalkingData] session app= channel=dornerex", log);
        Assert.Contains("[TalkingData] event adevent video {ad_video_show_fail=1}", log);
        string user = "android" + GWCoreUtils.GetDeviceCRC();
        // Amounts are logged in hundredths, so 9.99 becomes 999. The user id is the platform
        // prefix plus the device CRC.
        Assert.Contains("[TalkingData] place order " + user + " o1 999 CNY [item120/iap/item120 999x1]", log);
        Assert.Contains("[TalkingData] order paid " + user + " alipay o1 999", log);
        Assert.Equal(1, Count(log, "order paid"));
        Assert.DoesNotContain("o2", log);
    }

    [Fact]
    public void NativeShareWritesTheScreenshotAndSharesIt()
    {
        string log = GameScene.Logged(() =>
        {
            SingletonMono<GameworksNativeShare>.Instance.ShareScreenShot("title", "text", GameConsts.GAME_INFO_URL);
            // Half a second of frames lets the share finish writing the capture before the file is
            // checked.
            EngineHost.RunSeconds(0.5f);
        });
        string image = Application.persistentDataPath + "/datas/screencapture.jpg";
        Assert.True(File.Exists(image));
        Assert.Contains("[GWCoreUtils] share: title | text | https://www.games-portal.example/ | " + image, log);
    }

    // What the game logged on a launch after launchesBefore earlier ones.
    static string Launch(int launchesBefore)
    {
        // Resetting the engine and statics leaves the saved prefs in place, so each call acts as a
        // new launch of the same install.
        EngineHost.Reset();
        GameScene.ResetStatics();
        Panel();
        // Launch(3) and Launch(7) read back one higher, while Launch(100) and an offline Launch(5)
        // keep their value.
        XPlayerPrefs.SetInt("APPSTART_TIMES", launchesBefore);
        return GameScene.Logged(() =>
        {
            new GameObject("WelletecRec").AddComponent<WelletecRec>();
            // 2.2 seconds gives the launch component time to run its delayed rate check.
            EngineHost.RunSeconds(2.2f);
        });
    }

    [Fact]
    public void RatePromptOnLaunchesFourToSevenAndRefocusSeen()
    {
        string log = Launch(3);
        Assert.Equal(4, XPlayerPrefs.GetInt("APPSTART_TIMES", 0));
        // Three earlier launches make this the fourth, inside the prompting range, so the store
        // page opens.
        Assert.Contains("OpenURL: market://details?id=com.example.snowfieldescape", log);
        // Two blur and focus pairs. Prefixing the newline counts only OnGameRefocused lines that
        // start a line, and exactly one must appear.
        log += GameScene.Logged(() =>
        {
            EngineHost.Focus(false);
            EngineHost.Focus(true);
            EngineHost.Focus(false);
            EngineHost.Focus(true);
        });
        Assert.Equal(1, Count(log, Environment.NewLine + "OnGameRefocused"));

        // Launch 8 is past the range and launch 101 is far past it; neither may prompt.
        log += Launch(7);
        Assert.Equal(8, XPlayerPrefs.GetInt("APPSTART_TIMES", 0));
        log += Launch(100);
        Assert.Equal(100, XPlayerPrefs.GetInt("APPSTART_TIMES", 0));
        // Offline, the sixth launch is inside the range, yet it neither counts up nor prompts,
        // keeping the total at one prompt.
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        log += Launch(5);
        Assert.Equal(5, XPlayerPrefs.GetInt("APPSTART_TIMES", 0));
        Assert.Equal(1, Count(log, "OpenURL: market://"));
    }
}
