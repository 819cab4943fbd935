using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.norriria.gameworks;
using Game.Managers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PurchaseTests : GameTest
{
    const string Item0 = GameProducts.ITEM0, ItemTest = GameProducts.ITEMTEST;
    // The price table is one static list edited in place: put its prices back after each test.
    readonly Dictionary<string, GProductPrice> prices = IAPProductstTable.Data.ToDictionary(d => d.PurchaseID, d => new GProductPrice(d.PurchaseID, d.Price, d.CurrencyType));
    /// <summary>
    /// Prices are restored before base.Dispose resets the engine and deletes the data folder.
    /// </summary>
    public override void Dispose() { IAPProductstTable.UpdatePrice(prices); base.Dispose(); }

    // GameIAPManager.Init as the boot runs it; the anti-tamper check asks the app to quit.
    static void InitStore()
    {
        GameIAPManager.Init();
        Assert.True(EngineHost.QuitRequested);
        EngineHost.RunFrames(2);
    }

    // What the native store side sends by name.
    static void Native(string method, string message)
    {
        // Native calls arrive at this object by method name, the way SendMessage delivers them.
        GameObject.Find("GameworkPaymentAndroidMgr").SendMessage(method, message);
    }

    // Frames until GameworkPaymentMgr's 0.5 s delay has passed and the request is at the bridge,
    // whose answer comes on the next frame.
    static void UntilBridgeAsked()
    {
        float due = Time.time + 0.5f;
        while (Time.time < due) EngineHost.Frame();
    }

    [Fact]
    public void InitRegistersProductsAndBuyEndsUnpaid()
    {
        InitStore();
        var products = SingletonMono<GameworkPaymentMgr>.Instance.GetProductDictionary();
        // Products are keyed by PurchaseID in table order, and ItemTest is registered as not
        // consumable.
        Assert.Equal(IAPProductstTable.Data.Select(d => d.PurchaseID), products.Keys);
        Assert.False(products[ItemTest].Consumable);
        string ok = null, fail = null;
        // With no native answer, the bridge's own reply comes back as a failure: product id, 4000
        // and an empty order. This holds for both the enum form and the string form of the id.
        GameIAPManager.BuyItem(E_ITEMIAPType.ITEM120, s => ok = s, e => fail = e);
        EngineHost.RunSeconds(1);
        Assert.Equal(GameProducts.ITEM120 + ",4000,", fail);
        GameIAPManager.BuyItem(ItemTest, s => ok = s, e => fail = e);
        EngineHost.RunSeconds(1);
        Assert.Equal(ItemTest + ",4000,", fail);
        Assert.Null(ok);
        // An unknown id fails at once, before any frame runs.
        GameIAPManager.BuyItem("no.such.item", s => ok = s, e => fail = e);
        Assert.Equal("IAPProdcutItem is null, check your productId: no.such.item", fail);
        string[] restored = null;
        GameIAPManager.RestorePurchase(p => restored = p);
        EngineHost.RunSeconds(1);
        Assert.Empty(restored);
        // Before any network price, the label for index 1 comes from the table. The same index
        // shows the fetched price later in the next test.
        Assert.Equal("￥3 CNY", GameIAPManager.GetPriceLabelByIndex(1));
    }

    [Fact]
    public void CallbacksParseTheirStringsAndOnlyTheTestPays()
    {
        InitStore();
        string ok = null, fail = null;
        GameIAPManager.BuyItem(Item0, s => ok = s, e => fail = e);
        UntilBridgeAsked();
        // A native answer that arrives while the purchase waits succeeds, with the product id as
        // the message.
        Native("OnProcessPurchaseCallback", Item0 + ",9000,order1");
        EngineHost.RunFrames(2);                     // the bridge's unpaid answer finds nothing waiting
        Assert.Equal(Item0, ok);
        Assert.Null(fail);
        var mgr = GameworkPaymentAndroidMgr.Instance;
        // A different code, an unknown product and an unsplittable string each reach failDelegate
        // as the raw answer, and the paid delegate never runs.
        foreach (string answer in new[] { Item0 + ",6001,order2", "no.such.item,9000,order3", "cancelled" })
        {
            mgr.BuyConsumable(new GameStorePurchaserOptions { product = Item0, consumableDelegate = m => ok = "paid", failDelegate = m => fail = m.GetMsg() });
            Native("OnProcessPurchaseCallback", answer);
            Assert.Equal(answer, fail);
        }
        // ok still holds the first success, which shows that no "paid" callback ran.
        Assert.Equal(Item0, ok);
        EngineHost.RunFrames(2);
        string[] restored = null;
        GameIAPManager.RestorePurchase(p => restored = p);
        UntilBridgeAsked();
        // The restore answer is a JSON map, and only the products marked "true" are returned.
        Native("OnRestoreCallback", "{\"" + ItemTest + "\":\"true\",\"" + Item0 + "\":\"false\"}");
        Assert.Equal(new[] { ItemTest }, restored);
        bool priced = false;
        GameIAPManager.RequestNetworkPrice(() => priced = true);
        // The price answer sets only the product it names, so Item0 keeps its table price of 18.
        Native("OnPriceGetCallback", "{\"" + GameProducts.ITEM120 + "\":{\"Price\":\"120\",\"LocalizedPrice\":\"120\",\"CurrencyType\":\"JPY\"}}");
        Assert.True(priced);
        Assert.Equal("￥120 JPY", GameIAPManager.GetPriceLabelByIndex(1));
        Assert.Equal("18", IAPProductstTable.GetItem(Item0).Price);
        // GAME_OFFLINE makes the buy fail at once with Network Error. The variable is cleared in
        // finally so later tests run online.
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        try { mgr.BuyConsumable(new GameStorePurchaserOptions { product = Item0, failDelegate = m => fail = m.GetMsg() }); }
        finally { Environment.SetEnvironmentVariable("GAME_OFFLINE", null); }
        Assert.Equal("Network Error", fail);
    }

    [Fact]
    public void SecondPurchaseUnderWayLeavesTheFirstItsOwnAnswer()
    {
        InitStore();
        var got = new List<string>();
        GameIAPManager.BuyItem(GameProducts.ITEM120, s => got.Add(s), e => got.Add(e));
        GameIAPManager.BuyItem(GameProducts.ITEM2400, s => got.Add(s), e => got.Add(e));
        UntilBridgeAsked();
        Native("OnProcessPurchaseCallback", GameProducts.ITEM120 + ",9000,order1");
        // The answer reaches only the first purchase's callback, and the second adds nothing to
        // the list.
        Assert.Equal(new[] { GameProducts.ITEM120 }, got);
    }

    [Fact]
    public void PCStubAndFakeStoreDialog()
    {
        var stub = GameworkPaymentPCStubMgr.Instance;
        bool ready = false;
        // Init calls back before it returns, so both checks hold straight away.
        stub.Init(() => ready = true);
        Assert.True(ready && GameworkPaymentPCStubMgr.Initialized);
        stub.AddProducts(new GameStoreProduct(Item0, E_GameStoreConsumable.Consumable));
        string got = null, table = null;
        stub.BuyConsumable(new GameStorePurchaserOptions { product = "no.such.item", failDelegate = m => got = m.GetMsg() });
        Assert.Equal("product not found", got);
        string[] restored = null;
        stub.RestorePurchases(p => restored = p);
        // With nothing bought, restore gives an empty array and the price table is an empty JSON
        // object.
        stub.GetPriceTable(t => table = t);
        Assert.Empty(restored);
        Assert.Equal("{}", table);
        // The dialog prefab as the engine asset holds it.
        var prefab = new GameObject("_Gameworks_FakeStoreDialog");
        // Builds DialogPanel with two Text children and two Button children, at the paths
        // FakeStoreDialog looks up.
        foreach (string n in new[] { "DialogTitle", "DialogMessage", "ButtonOK", "ButtonCancel" })
            if (n.StartsWith("Button")) Node<Button>(prefab, "DialogPanel/" + n); else Node<Text>(prefab, "DialogPanel/" + n);
        prefab.AddComponent<FakeStoreDialog>();
        // Registered under the resource path that the stub loads the dialog from.
        EngineHost.Prefab("UI/_Gameworks_FakeStoreDialog", prefab);
        foreach (string pressed in new[] { "ButtonOK", "ButtonCancel" })
        {
            stub.BuyConsumable(new GameStorePurchaserOptions { product = Item0, consumableDelegate = m => got = "ok", failDelegate = m => got = "cancel" });
            // The dialog is the stub's first child, and either button destroys it, which the child
            // count of 0 checks.
            Transform dialog = stub.transform.GetChild(0);
            Assert.Equal("Buy " + Item0 + " ?", dialog.Find("DialogPanel/DialogMessage").GetComponent<Text>().text);
            GameScene.Tap(dialog.Find("DialogPanel/" + pressed).gameObject, 1);
            Assert.Equal(0, stub.transform.childCount);
            Assert.Equal(pressed == "ButtonOK" ? "ok" : "cancel", got);
        }
    }

    // A leaf of the test screen's hierarchy, made as the scene holds it.
    static T Node<T>(GameObject root, string path) where T : Component
    {
        // Walks the path and creates each missing segment, so repeated calls reuse the same
        // objects. The component is added only if it is absent.
        Transform t = root.transform;
        foreach (string n in path.Split('/'))
        {
            Transform c = t.Find(n);
            if (c == null) { c = new GameObject(n).transform; c.SetParent(t, false); }
            t = c;
        }
        return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
    }

    [Fact]
    public void PurchaseExampleButtons()
    {
        SingletonMono<GameAdManager>.Instance.SetAdRemove(true);   // no remote ad config is fetched
        var root = new GameObject("PurchaseExample");
        // Finds or makes the Button at BasePanel/n. The loop below makes each one before
        // PurchaseExample's start looks them up.
        Func<string, Button> button = n => Node<Button>(root, "BasePanel/" + n);
        Text output = Node<Text>(root, "BasePanel/OutputMessage");
        Text consumable = Node<Text>(root, "BasePanel/Items/UIItem_0/Button/Text");
        Text nonConsumable = Node<Text>(root, "BasePanel/Items/UIItem_1/Button/Text");
        foreach (string n in new[] { "ButtonShowInst", "ButtonShowVideo", "ButtonShare", "ButtonDeletePrefs", "ButtonGetPrice", "ButtonRestore", "Items/UIItem_0/Button", "Items/UIItem_1/Button" })
            button(n);
        root.AddComponent<PurchaseExample>();
        // Three frames run the screen's start: store init, which asks to quit, a prefs write, and
        // the price labels.
        EngineHost.RunFrames(3);
        Assert.True(EngineHost.QuitRequested);
        Assert.Equal("test", XPlayerPrefs.GetString("test"));
        Assert.Equal("CNY18", consumable.text);
        Assert.Equal("CNY228", nonConsumable.text);
        // Each tap waits 60 frames, enough for the bridge's delayed reply, then compares the whole
        // output text, which builds up across taps.
        Action<string, string> tap = (n, shown) => { GameScene.Tap(button(n).gameObject, 60); Assert.Equal(shown, output.text); };
        tap("Items/UIItem_0/Button", "\nBuy " + Item0 + ",4000, Fail!");
        tap("Items/UIItem_1/Button", "\nBuy " + Item0 + ",4000, Fail!\nBuy " + ItemTest + ",4000, Fail!");
        tap("ButtonRestore", "\nGot RestorePurchase ID list ");
        tap("ButtonShowInst", "\nGot RestorePurchase ID list \n尝试播放插屏广告");
        // The price button clears the output text.
        tap("ButtonGetPrice", "");
        tap("ButtonShowVideo", "\n播放视频广告成功");
        // Marking ItemTest as bought in prefs makes the next price refresh show Purchased.
        XPlayerPrefs.SetInt(ItemTest, 1);
        tap("ButtonGetPrice", "");
        Assert.Equal("Purchased", nonConsumable.text);
        // Deleting prefs brings the price label back and empties the stored test string.
        tap("ButtonDeletePrefs", "");
        Assert.Equal("CNY228", nonConsumable.text);
        Assert.Equal("", XPlayerPrefs.GetString("test"));
        // Share saves a screenshot under persistentDataPath/datas and logs its fields joined by "
        // | ", ending with the link and the file path.
        string log = GameScene.Logged(() => tap("ButtonShare", ""));
        string shot = Application.persistentDataPath + "/datas/screencapture.jpg";
        Assert.True(File.Exists(shot));
        Assert.Contains("share: 游戏标题 | 微博内容 | " + GameConsts.GAME_INFO_URL + " | " + shot, log);
    }
}
