/*
 * Tests of the game's ad code: banners, interstitials and video ads driven through the ad
 * managers, a remote ad config fetched over HTTP, and the house-ad panel that fills itself with
 * tiles from a server. NetworkTest clears the network environment variables when a test is created
 * and disposed. The first call to Serve starts one HttpListener on a free loopback port and puts
 * its root in GAME_HTTP_SERVER; later calls only add paths to the same table. The listener records
 * each request's path and query in Asked and answers any unknown path with 404. Until runs frames
 * with no game time passing while it polls, so replies can arrive while the game clock stands
 * still.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using com.norriria.gameworks;
using com.norriria.gameworks.plugin;
using com.norriria.gameworks.webview;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>No network settings left from before; an ad server on 127.0.0.1 (GAME_HTTP_SERVER) once a test serves a path.</summary>
public abstract class NetworkTest : GameTest
{
    /// <summary>
    /// Body for each absolute path. It is locked on every access because the listener task reads it
    /// on another thread while the test thread adds to it.
    /// </summary>
    readonly Dictionary<string, byte[]> served = new Dictionary<string, byte[]>();
    /// <summary>
    /// Path plus query string of every request in arrival order, including those answered 404;
    /// filled under the same lock as served.
    /// </summary>
    protected readonly List<string> Asked = new List<string>();
    HttpListener server;

    protected NetworkTest()
    {
        // Environment variables are process-wide, so values set by an earlier test would otherwise
        // still be seen here.
        foreach (string v in new[] { "GAME_HTTP_SERVER", "GAME_OFFLINE", "GAME_STREAMING_ASSETS_PATH" }) Environment.SetEnvironmentVariable(v, null);
    }

    public override void Dispose()
    {
        // Closing the listener makes the pending GetContextAsync throw, which ends the serving
        // loop through its catch.
        server?.Close();
        foreach (string v in new[] { "GAME_HTTP_SERVER", "GAME_OFFLINE", "GAME_STREAMING_ASSETS_PATH" }) Environment.SetEnvironmentVariable(v, null);
        base.Dispose();
    }

    /// <summary>
    /// Splitting on s gives one more piece than there are matches: "a x b x" split on "x" gives 3
    /// pieces, so the count is 2.
    /// </summary>
    protected static int Count(string log, string s) { return log.Split(s).Length - 1; }

    protected void Serve(string path, string body) { Serve(path, Encoding.UTF8.GetBytes(body)); }
    /// <summary>
    /// Only the first call starts a server; later calls just add or replace a body in the table.
    /// </summary>
    protected void Serve(string path, byte[] body)
    {
        lock (served) served[path] = body;
        if (server != null) return;
        // Port 0 makes the system pick a free port. The probe only learns that number and then
        // releases it so HttpListener can bind it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        server = new HttpListener();
        server.Prefixes.Add(root);
        server.Start();
        Environment.SetEnvironmentVariable("GAME_HTTP_SERVER", root);
        // Handles one request at a time on a pool thread until the listener stops.
        Task.Run(async () =>
        {
            while (server.IsListening)
            {
                HttpListenerContext c;
                try { c = await server.GetContextAsync(); } catch (Exception) { return; }
                byte[] b;
                // Lookup uses AbsolutePath, which drops the query, so "/ads/?p=android..." is
                // answered with the body served at "/ads/". Asked keeps the full path and query so
                // tests can check the parameters.
                lock (served) { Asked.Add(c.Request.Url.PathAndQuery); served.TryGetValue(c.Request.Url.AbsolutePath, out b); }
                // An unknown path gets 404 with an empty body.
                c.Response.StatusCode = b == null ? 404 : 200;
                if (b != null) c.Response.OutputStream.Write(b);
                c.Response.Close();
            }
        });
    }

    /// <summary>Frames with the game clock stopped, until the network answers (5 s at most).</summary>
    protected static void Until(Func<bool> done)
    {
        // The 5000 ms limit is wall-clock time. Frame(0) steps the game without advancing its
        // clock, and Sleep(2) gives the listener thread time to answer. The final Assert evaluates
        // done again and fails the test on timeout.
        var watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < 5000) { EngineHost.Frame(0); Thread.Sleep(2); }
        Assert.True(done());
    }

    /// <summary>The house-ad panel prefab GWWebview/WebviewPanel_portrait with what it holds (no art).</summary>
    public static void Panel()
    {
        // CopyTree copies activeSelf, so clones made from this template also start inactive.
        var root = new GameObject("WebviewPanel_portrait");
        root.SetActive(false);
        // Adds a named child under root without changing its local values. The names matter
        // because tests later look up "Title" and "Items" with Transform.Find.
        Func<string, GameObject> kid = n => { var g = new GameObject(n); g.transform.SetParent(root.transform, false); return g; };
        var w = root.AddComponent<SimpleWebview>();
        GameObject canvas = kid("Canvas");
        w.WebviewCanvas = canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasGroup>();
        canvas.AddComponent<Animator>();
        w.TitleText = kid("Title").AddComponent<Text>();
        w.CloseButtonText = kid("CloseText").AddComponent<Text>();
        w.ContentText = kid("Content").AddComponent<Text>();
        w.CountDownText = kid("CountDown").AddComponent<Text>();
        w.CloseButton = kid("Close").AddComponent<Button>();
        w.ItemContents = kid("Items").transform;
        // A hidden template tile; the house-ad test expects active tiles to appear under Items.
        w.ItemSample = kid("Sample").AddComponent<GViewButton>();
        w.ItemSample.gameObject.SetActive(false);
        // After this, Resources.Load on this path returns root instead of a blank placeholder.
        EngineHost.Prefab("GWWebview/WebviewPanel_portrait", root);
    }
}

public class AdTests : NetworkTest
{
    static AudioSource Bgm(string name) { return GameObject.Find("Sound/BGM/" + name).GetComponent<AudioSource>(); }

    [Fact]
    public void AdControllerShowsBannerInterstitialAndVideoThroughGwadsdk()
    {
        // Receives the BannerAdClickedEvent message at the end of this test.
        new GameObject("VideoScript").AddComponent<VideoScript>();
        // Its result is the log text that the asserts below search.
        string log = GameScene.Logged(() =>
        {
            SingletonMono<GameAdManager>.Instance.Init();
            Assert.IsType<GameworksGWADSDKAndroid>(SingletonMono<GameworksAdMgr>.Instance.GetRewardPlugin());
            EngineHost.Frame();
            AdController.ShowBottomBanner();
            AdController.HideBottomBanner();
            // Together with the Show and Hide above, this hide makes two "banner hidden" lines and
            // one "banner shown" within 2.5 s. The next second must bring a second "banner shown",
            // so the banner returns between 2.5 s and 3.5 s after this call.
            SingletonMono<GameAdManager>.Instance.HideBannerForSeconds(2);
            EngineHost.RunSeconds(2.5f);
        });
        // No path is served in this test, so the config fetch fails.
        Assert.Contains("[FetchAdConfig] ERROR Request Finished with Error! No network", log);
        Assert.Contains("[TalkingData] event adevent banner {ad_banner_show_success=1}", log);
        Assert.Equal(2, Count(log, "[GWADSDK] banner hidden"));
        Assert.Equal(1, Count(log, "[GWADSDK] banner shown"));
        log += GameScene.Logged(() => EngineHost.RunSeconds(1));
        Assert.Equal(2, Count(log, "[GWADSDK] banner shown"));

        log += GameScene.Logged(() =>
        {
            Sound.PlayBGM("Title");
            // The expected sequence: one frame after the call the Title music is stopped with
            // pitch 0; after the next frame the "game" music plays and the Title pitch is back at
            // 1.
            AdController.ShowInterstitial();
            EngineHost.Frame();
            Assert.False(Bgm("Title").isPlaying);
            Assert.Equal(0f, Bgm("Title").pitch);
            EngineHost.Frame();
            Assert.True(Bgm("game").isPlaying);
            Assert.Equal(1f, Bgm("Title").pitch);

            // The reward flag watchMovie is only expected on the second frame, when the music
            // pitch is restored.
            AdController.ShowMovieAd();
            EngineHost.Frame();
            Assert.Equal(0f, Bgm("game").pitch);
            Assert.False(AdController.watchMovie);
            EngineHost.Frame();
            Assert.True(AdController.watchMovie);
            Assert.Equal(1f, Bgm("game").pitch);
            Assert.True(Bgm("game").isPlaying);
        });
        Assert.Contains("[TalkingData] event adevent inst {ad_inst_show_success=1}", log);
        Assert.Contains("[TalkingData] event adevent video {ad_video_show_success=1}", log);

        // The click handler is expected to lower PausedCount by one, from 2 to 1.
        UserData.SetInt("PausedCount", 2);
        GameObject.Find("VideoScript").SendMessage("BannerAdClickedEvent");
        Assert.Equal(1, UserData.GetInt("PausedCount"));
    }

    [Fact]
    public void VideoFailsOfflineStubPlaysAndRemovedAdsStayOff()
    {
        GameAdManager ads = SingletonMono<GameAdManager>.Instance;
        string log = GameScene.Logged(() =>
        {
            ads.Init();
            // With GAME_OFFLINE set, the video is expected to fail within 3 frames without
            // granting the reward.
            Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
            AdController.ShowMovieAd();
            EngineHost.RunFrames(3);
            Assert.False(AdController.watchMovie);
            Environment.SetEnvironmentVariable("GAME_OFFLINE", null);

            // With no Android video platform, the reward plugin becomes GameworksAdPCStub, which
            // grants the reward at once without any frame.
            GameworksAdMgr.GetConfig().AndroidVideoPlatform = ScriptableGWADConfig.E_AndroidAdPlatform.NONE;
            AdController.ShowMovieAd();
            Assert.True(AdController.watchMovie);
            Assert.IsType<GameworksAdPCStub>(SingletonMono<GameworksAdMgr>.Instance.GetRewardPlugin());

            AdController.watchMovie = false;
            // With ads removed, the banner must never show (0 "banner shown" in the whole log),
            // but a video still grants its reward.
            ads.SetAdRemove(true);
            AdController.ShowBottomBanner();
            AdController.ShowMovieAd();
            Assert.True(AdController.watchMovie);
        });
        Assert.Contains("AdController: video ad not watched", log);
        Assert.Equal(0, Count(log, "banner shown"));

        // After the engine and statics are reset, the removed-ads setting must still be on. Across
        // both logs only one init line is expected, and the interstitial after the reset is
        // refused as not initialised.
        EngineHost.Reset();
        GameScene.ResetStatics();
        log += GameScene.Logged(() =>
        {
            SingletonMono<GameAdManager>.Instance.Init();
            AdController.ShowInterstitial();
        });
        Assert.Equal(1, Count(log, "GameAdManager init"));
        Assert.Contains("GameAdManager is not init, return", log);
        Assert.True(SingletonMono<GameAdManager>.Instance.IsAdRemoved());
    }

    [Fact]
    public void RemoteAdConfigSetsInterstitialCountAndInterval()
    {
        // The JSON is followed by ";\r\n", which the config reader must tolerate. Its values are
        // strings: "3" becomes InstCounter 3 and "10" becomes the stored inst_interval 10.
        Serve("/ads/", "{\"cfg_show_rate\":\"3\",\"inst_interval\":\"10\"};\r\n");
        GameAdManager ads = SingletonMono<GameAdManager>.Instance;
        ads.Init();
        Until(() => GameAdManager.InstCounter == 3);
        Assert.Equal(10, XPlayerPrefs.GetInt("inst_interval", 0));
        Assert.Contains("/ads/?p=android&b=com.example.snowfieldescape&f=json&c=dornerex", Asked);
        // Right after the config arrives the interval has not passed. After 10.1 s it has, and a
        // true result starts a new interval, so the next check is false again.
        Assert.False(ads.CheckInterstitialTime());
        EngineHost.RunSeconds(10.1f);
        Assert.True(ads.CheckInterstitialTime());
        Assert.False(ads.CheckInterstitialTime());

        Serve("/page", "<html></html>");
        string got = null;
        // Either callback sets got, so only the text is checked; the served "<html></html>" is not
        // JSON.
        WelletecAdAdc.HTTPReqJson("https://www.gamead.example/page", s => got = s, e => got = e);
        Until(() => got != null);
        Assert.Equal("not a valid json", got);
    }

    /// <summary>
    /// Fills only the first four signature bytes and the low two bytes of the big-endian width and
    /// height fields, which a PNG keeps at bytes 16–19 and 20–23; all other bytes stay zero. For
    /// example w = 400 gives b[18] = 1 and b[19] = 144, since 400 = 1·256 + 144.
    /// </summary>
    static byte[] Png(int w, int h)
    {
        var b = new byte[24];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(b, 0);
        b[18] = (byte)(w >> 8); b[19] = (byte)w; b[22] = (byte)(h >> 8); b[23] = (byte)h;
        return b;
    }

    [Fact]
    public void HouseAdPanelShowsTilesOpensLinkAndClosesItself()
    {
        Panel();
        Serve("/ads/", "{\"Items\":[{\"Link\":\"https://shop.example/a\",\"Image\":\"https://www.gamead.example/img/a.png\"}]}");
        Serve("/img/a.png", Png(400, 200));
        int closed = 0;
        // The callback counts how often the panel reports that it closed.
        SimpleWebview.ShowWebviewInformation(GameConsts.BUNDLE_ID, "dornerex", RuntimePlatform.Android, () => closed++);
        GameObject panel = GameObject.Find("WebviewPanel_portrait(Clone)");
        Assert.Equal("Recommended\nGames", panel.transform.Find("Title").GetComponent<Text>().text);
        Transform items = panel.transform.Find("Items");
        // Waits for one tile, cloned from the hidden sample and active, under Items.
        Until(() => items.childCount == 1 && items.GetChild(0).gameObject.activeSelf);
        Assert.Contains("/ads/?p=android&b=com.example.snowfieldescape&f=json&v=2&c=dornerex", Asked);
        GameObject tile = items.GetChild(0).gameObject;
        Assert.Equal("[WebBtn]https://shop.example/a", tile.name);
        // The served image is 400×200, and the tile is expected to come out 400 high.
        Assert.Equal(400f, tile.GetComponent<RectTransform>().sizeDelta.y);
        EngineHost.RunSeconds(0.5f);
        // After 0.5 s a tap on the tile opens its link without closing the panel.
        Assert.Contains("OpenURL: https://shop.example/a", GameScene.Logged(() => GameScene.Tap(tile, 1)));
        Assert.Equal(0, closed);
        // Six more seconds later the panel closes itself: the callback runs once and the clone is
        // gone.
        EngineHost.RunSeconds(6);
        Assert.Equal(1, closed);
        Assert.Null(GameObject.Find("WebviewPanel_portrait(Clone)"));
    }

    [Fact]
    public void HouseAdPanelClosesOfflineOnServerErrorOrTurnedOffAndParsesHtml()
    {
        Panel();
        int closed = 0;
        SimpleWebview.ShowWebviewInformation(GameConsts.BUNDLE_ID, "dornerex", RuntimePlatform.Android, () => closed++);
        // No server is running yet, so the panel is expected to close within two frames.
        EngineHost.RunFrames(2);
        Assert.Equal(1, closed);
        Assert.Null(GameObject.Find("WebviewPanel_portrait(Clone)"));
        Serve("/page", "<html></html>");                 // the server is up; /ads/ answers 404
        SimpleWebview.ShowWebviewInformation(GameConsts.BUNDLE_ID, "dornerex", RuntimePlatform.Android, () => closed++);
        // After the 404 the panel closes. One more frame is needed because Destroy only takes
        // effect at the end of a frame.
        Until(() => closed == 2);
        EngineHost.RunFrames(1);
        Assert.Null(GameObject.Find("WebviewPanel_portrait(Clone)"));

        string dir = Path.Combine(PersistentDir, "assets");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "welletec_game_ad.json"), "{\"IsShowable\":false}");
        Environment.SetEnvironmentVariable("GAME_STREAMING_ASSETS_PATH", dir);
        // With IsShowable false in the streaming-assets file, the panel closes during this call,
        // before any frame runs.
        SimpleWebview.ShowWebviewInformation(GameConsts.BUNDLE_ID, "dornerex", RuntimePlatform.Android, () => closed++);
        Assert.Equal(3, closed);
        Assert.Null(GameObject.Find("WebviewPanel_portrait(Clone)"));

        // The parser type is reached through reflection by its full name.
        Type parser = typeof(SimpleWebview).Assembly.GetType("com.norriria.gameworks.webview.WelletecAdMsgParser");
        var info = (SimpleWebview.WebAdInfo)parser.GetMethod("ParseHtml").Invoke(null, new object[] {
            "<a href=\"https://shop.example/b\">\r\n<img src=\"/img/b.png\"></a><a name=\"x\"><img src=\"/c.png\"></a>" });
        Assert.Equal("https://shop.example/b https://www.gamead.example/img/b.png", Assert.Single(info.Items).Link + " " + info.Items[0].Image);
        // Input that is not JSON gives an empty Items list rather than null.
        info = (SimpleWebview.WebAdInfo)parser.GetMethod("ParseJson").Invoke(null, new object[] { "<html/>" });
        Assert.Empty(info.Items);
    }
}
