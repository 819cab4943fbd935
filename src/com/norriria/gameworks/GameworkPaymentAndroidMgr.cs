/*
 * Bridges the game's store flow to a Java-side singleton reached through AndroidJavaObject, and
 * routes its string replies back to C# delegates. A purchase starts in BuyConsumable, which stores
 * the success and fail delegates and calls BuyProduct; on Android that sends a comma-separated
 * order string to the bridge and leaves isPurchasing set until OnProcessPurchaseCallback or
 * OnPurchaseFailedCallback receives the reply. Off Android, BuyProduct answers at once from the
 * product catalog. The catalog and the price table belong to GameworkPaymentMgr and are shared
 * with it, and SetEnvironment, not Init, is what invokes the callback given to Init.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using com.norriria.gameworks;
using GameCorePlatformSDK;
using GameCorePlatformSDK.Business;

namespace com.norriria.gameworks
{
    /// <summary>
    /// DisallowMultipleComponent keeps one copy per GameObject; Awake also destroys any second
    /// GameObject carrying this component, so a single instance lives across scene loads.
    /// </summary>
    [DisallowMultipleComponent]
    public class GameworkPaymentAndroidMgr : MonoBehaviour, IStoreCallback, IPaymentMgr
    {
        /// <summary>
        /// Lazily creates a GameObject holding the component when none is registered; AddComponent
        /// runs Awake at once, which records s_instance, so later reads return that same object
        /// instead of creating another.
        /// </summary>
        public static GameworkPaymentAndroidMgr Instance
        {
            get
            {
                if (s_instance == null)
                {
                    var create = new GameObject("GameworkPaymentAndroidMgr");
                    return create.AddComponent<GameworkPaymentAndroidMgr>();
                }
                else
                {
                    return s_instance;
                }
            }
        }

        /// <summary>
        /// Reading this creates the manager through Instance if none exists yet, then reports false
        /// until Init has run.
        /// </summary>
        public static bool Initialized
        {
            get
            {
                return Instance.m_bInitialized;
            }
        }

        #region MonoBehaviour
        void Awake()
        {
            if (s_instance != null)
            {
                // A duplicate is removed together with its whole GameObject, not just the
                // component.
                Destroy(gameObject);
            }
            else
            {
                s_instance = this;
                // Keeps the stored delegates and the bridge reference alive across scene changes.
                DontDestroyOnLoad(gameObject);
            }
        }

        void OnEnable()
        {
            if (s_instance == null)
            {
                // Re-registers this component when the singleton slot is empty while it still
                // exists.
                s_instance = this;
            }

            if (!m_bInitialized)
            {
                return;
            }
        }

        void OnDestroy()
        {
            if (s_instance != this)
            {
                return;
            }

            // Only the registered instance clears the slot, so destroying a rejected duplicate
            // leaves the live singleton in place.
            s_instance = null;
            if (!m_bInitialized)
            {
                return;
            }
        }

        void Update()
        {
            if (!m_bInitialized)
            {
                return;
            }
        }
        #endregion

        /// <summary>
        /// Holds the parsed configuration and the Java class name that every bridge lookup in this
        /// class uses.
        /// </summary>
        public class AndroidConfig
        {
            public QAndroidConfigFile Config = null;
            /// <summary>
            /// Every call site constructs an AndroidJavaObject of this class and calls its static
            /// GetInstance, so changing this string redirects all bridge calls.
            /// </summary>
            public static string MGR_CLASS_NAME = "com.norriria.unitybridge.UnityBridge";

            /// <summary>
            /// When Load rejects the text it returns these defaults: both ACTIVE flags true,
            /// USE_DEBUG_MODE false and every string null.
            /// </summary>
            [Serializable]
            public class QAndroidConfigFile
            {
                public string WXPAY_APP_ID;
                public string ALIPAY_APP_ID;
                public string SUB_CHANNEL_ID;
                public bool ACTIVE_ALIPAY = true;
                public bool ACTIVE_WXPAY = true;
                public string PRUCHASE_BASE_UR;
                public bool USE_DEBUG_MODE;
            };

            public void ReadConfig(string json)
            {
                Config = Load(json);
            }

            public static QAndroidConfigFile Load(string json)
            {
                // Strips U+FEFF byte order marks from both ends, since text read from a file can
                // start with one and it would otherwise precede the opening brace.
                json = json.Trim(new char[] { '\uFEFF' });

                // Only a loose check that both braces appear somewhere; for text such as abc the
                // default config is returned instead of calling the deserializer.
                if(json.Contains("{") && json.Contains("}"))
                {
                    Debug.Log("Load QAndroidConfigFile... ok");
                    return FrameworkUtils.JsonDeserialize<QAndroidConfigFile>(json);
                }
                else
                {
                    Debug.Log("Load QAndroidConfigFile... failed");
                    return new QAndroidConfigFile();
                }                
            }
        }

        public void Init(Action onInitCallback)
        {
            if (!m_bInitialized)
            {
                // The flag is set before any bridge call, so a second Init returns at once even if
                // the first one stopped partway.
                m_bInitialized = true;
            }
            else
            {
                return;
            }

            // GetInstance is a static Java method, reached by first constructing an object of the
            // bridge class.
            mBridgeInstance = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            mBridgeInstance.Call("InitPlugin");
            // Only stored here; SetEnvironment invokes it later.
            onInitAction = onInitCallback;

            //--安全检查
            var safeguard = new GameCorePlatformSDK.GWCoreUtils.GWSafeGuard();
            int verifyres = safeguard.VerifyAddon();
            // If VerifyAddon returns either of these two codes the application is told to quit;
            // any other result continues normally.
            if(verifyres ==(int)GameCorePlatformSDK.GWCoreUtils.GWSafeGuard.VFCODE.ZONGHY_VF_FAIL
                || verifyres==(int)GameCorePlatformSDK.GWCoreUtils.GWSafeGuard.VFCODE.ZONGHY_VF_GAME_IS_NOT_START)
            {
                GameCorePlatformSDK.GWCoreUtils.ExecApplicationQuit();
            }

            safeguard.Dispose();
        }

        /// <summary>
        /// Set by Init and read by SetEnvironment; stays null when Init never ran, and then nothing
        /// is invoked.
        /// </summary>
        private System.Action onInitAction;

        public void SetEnvironment()
        {
            Debug.Log("mGameworksInstance.Call(SetEnvironment);");

            // The bridge is fetched lazily so this still works when Init was skipped.
            if (mBridgeInstance == null)
            {
                mBridgeInstance = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            }
            
            mBridgeInstance.Call("SetEnvironment");

            Debug.Log("onInitAction.Invoke();");
            // Runs on every SetEnvironment call, so repeating SetEnvironment invokes the init
            // callback again.
            onInitAction?.Invoke();
        }

        /// <summary>
        /// Holds the caller until the bridge answers through OnLoginComplete or OnLoginFailed,
        /// which both clear it; a second Login before the answer replaces it, so only the newest
        /// caller is told.
        /// </summary>
        private ILoginCallback _cachedLoginCallback = null;

        public void Login(ILoginCallback pLoginCallback)
        {
            _cachedLoginCallback = pLoginCallback;

            Debug.Log("mGameworksInstance.Call(Login);");

            if(mBridgeInstance==null)
            {
                mBridgeInstance = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            }
            mBridgeInstance.Call("Login");
        }

        /// <summary>
        /// Returns GameworkPaymentMgr's own ProductDictionary object, so products added here and
        /// through the facade land in one shared catalog.
        /// </summary>
        public Dictionary<string, GameStoreProduct> GetProductDictionary()
        {
            return SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary;
        }

        /// <summary>
        /// 在商城提前缓存本地商品
        /// </summary>
        /// <param name="product"></param>
        public void AddProducts(GameStoreProduct product)
        {
            // Duplicate IDs are ignored, so the first product registered for an ID is the one
            // kept.
            if (!SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary.ContainsKey(product.ProductID))
            {
                Debug.Log("[GameworksPaymentAndroidMgr]add product " + product.ProductID);
                SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary.Add(product.ProductID, product);
            }
        }

        /// <summary>
        /// 在界面上点击支付，由界面打开商品
        /// </summary>
        /// <param name="options"></param>
        public void BuyConsumable(GameStorePurchaserOptions options)
        {
            // While a purchase is outstanding the new request is dropped silently: none of its
            // delegates is called and the earlier purchase's delegates stay in place.
            if (isPurchasing) { return; }
            // Non-consumables go through here too; the product's Consumable flag later picks which
            // of the two stored success delegates fires.
            consumableDelegate = options.consumableDelegate;
            nonconsumableDelegate = options.nonconsumableDelegate;
            failDelegate = options.failDelegate;

            BuyProduct(options.product);
        }

        private System.Action<IPaymentCallbackMsg> consumableDelegate;
        private System.Action<IPaymentCallbackMsg> nonconsumableDelegate;
        private System.Action<IPaymentCallbackMsg> failDelegate;

        /// <summary>
        /// Replaced by each GetPriceTable call; the answer arrives later in OnPriceGetCallback.
        /// </summary>
        private System.Action<string> onPriceTableGet;
        public void GetPriceTable(System.Action<string> onPriceTableGetcallback)
        {
            onPriceTableGet = onPriceTableGetcallback;
            Internal_GetPriceTable();
        }

        private void BuyProduct(string curProductID)
        {
            // Set first so a reentrant BuyConsumable is refused; the Android order path returns
            // with it still true, and only the purchase callbacks release it.
            isPurchasing = true;
            //-----------------不在安卓上-----------
            if (Application.platform != RuntimePlatform.Android)
            {
                // Off Android the purchase is answered at once with no bridge call: a known
                // product succeeds with a message carrying only its ID, an unknown one fails, and
                // the guard and delegates are reset before returning.
                if (GetProductDictionary().ContainsKey(curProductID))
                {
                    Debug.Log("product found :" + curProductID);
                    GameStoreProduct product = GetProductDictionary()[curProductID];
                    if (product.Consumable)
                    {
                        if (consumableDelegate != null)
                        {
                            consumableDelegate.Invoke(new PaymentCallbackMsg(curProductID));
                        }
                    }
                    else
                    {
                        if (nonconsumableDelegate != null)
                        {
                            nonconsumableDelegate.Invoke(new PaymentCallbackMsg(curProductID));
                        }
                    }
                }
                else
                {
                    Debug.LogError("not product found :" + curProductID);
                    if (failDelegate != null)
                    {
                        failDelegate.Invoke(new PaymentCallbackMsg("Item not avaliable."));
                    }
                }

                //assign null to delegates    
                consumableDelegate = null;
                nonconsumableDelegate = null;
                failDelegate = null;

                isPurchasing = false;
                return;
            }
            //-----------------End 不在安卓上-----------

            if (!Internal_GetNetworkAndIMEI())
            {
                // The bridge reports connectivity as a bool; on false an alert is shown, the fail
                // delegate gets "Network Error", and control reaches the common reset at the end.
                ShowSystemAlert("错误", "当前网络不可用。\n请确认已开启网络或已获取网络权限");
                if (failDelegate != null)
                {
                    failDelegate(new PaymentCallbackMsg("Network Error"));
                }

                consumableDelegate = null;
                nonconsumableDelegate = null;
                failDelegate = null;

            }
            else if (GetProductDictionary().ContainsKey(curProductID))
            {
                // A key mapped to a null product skips the order and falls through to the reset
                // with no delegate called.
                GameStoreProduct product = GetProductDictionary()[curProductID];
                //---------------------
                if (product != null)
                {
                    Debug.Log("product=" + product);
                    Debug.Log("product.isConsumable=" + product.Consumable);
                    // Order format is ID, name, description, consumable flag, each followed by a
                    // comma: ID gem_10, name Gems, description 10 gems, consumable gives
                    // "gem_10,Gems,10 gems,true,". Nothing is escaped, so a comma inside a field
                    // shifts the fields after it.
                    StringBuilder s = new StringBuilder();
                    s.Append(product.ProductID);
                    s.Append(",");
                    s.Append(product.ProductName);
                    s.Append(",");
                    s.Append(product.ProductDesc);
                    s.Append(",");
                    if (product.Consumable)
                    {
                        s.Append("true");
                    }
                    else
                    {
                        s.Append("false");
                    }
                    s.Append(",");
                    Internal_PurchaseItem(s.ToString());
                    // Returns with isPurchasing still true and the delegates kept, because the
                    // result comes back later through OnProcessPurchaseCallback or
                    // OnPurchaseFailedCallback.
                    return;
                }
            }
            else
            {
                // An ID missing from the catalog shows an alert and reports failure without
                // contacting the payment side.
                ShowSystemAlert("错误", "暂时无法购买指定的商品");

                if (failDelegate != null)
                {
                    failDelegate(new PaymentCallbackMsg("Item not avaliable."));
                }

                //assign null to delegates    
                consumableDelegate = null;
                nonconsumableDelegate = null;
                failDelegate = null;
            }

            //assign null to delegates    
            consumableDelegate = null;
            nonconsumableDelegate = null;
            failDelegate = null;
            // Every Android branch that did not send an order ends here, freeing the guard so
            // another purchase can start.
            isPurchasing = false;
        }

        public void RestorePurchases(Action<string[]> p)
        {
            // Cleared first, so when the device is offline no delegate is kept and p is never
            // called.
            restoreDelegate = null;
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                Debug.LogWarning("RestorePurchases ");
                restoreDelegate = p;
                // The restored list comes back later through OnRestoreCallback.
                Internal_RestorePurchase();
            }
        }

        /// <summary>
        /// Asks the bridge to run SaveInventory; OnRestoreCallback calls this after delivering
        /// restored items.
        /// </summary>
        public void SavePaymentState()
        {
            Internal_SavePayState();
        }

        /// <summary>
        /// -- 调用本地java程序,显示系统信息
        /// </summary>
        /// <param name="title"></param>
        /// <param name="desc"></param>
        public void ShowSystemAlert(string title, string desc)
        {
            Debug.LogWarning(title + ":" + desc);
            if (mBridgeInstance == null)
            {
                mBridgeInstance = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            }
            // The method name string must match the Java side exactly; title and text are passed
            // in that order.
            mBridgeInstance.Call("ShowAlartDialog", new object[] { title, desc });
        }

        public void EnablePaymentSandbox(bool actived)
        {
            Debug.LogFormat("Sandbox enabled :{0}", actived);
            if (mBridgeInstance == null)
            {
                mBridgeInstance = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            }
            // Only forwards the flag to the bridge; no state in this class changes.
            mBridgeInstance.Call("EnablePaymentSandbox", new object[] { actived });
        }

        #region
        /// <summary>
        /// Written by OnRequestPurchaseCallback from the fourth field of its payload and passed as
        /// the payment method when OnProcessPurchaseCallback records a success; empty until a
        /// request callback arrives.
        /// </summary>
        private string lastPaymentMethod = string.Empty;

        /// <summary>
        /// 跳转到支付平台时的数据统计
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="productId"></param>
        /// <param name="price_yuan"></param>
        /// <param name="currencyType"></param>
        /// <param name="paymentMethod"></param>
        public void OnRecordPurchaseRequest(string orderId, string productId, string price_yuan,
            string currencyType, string paymentMethod)
        {
            // An unparsable price leaves value at 0 so the tracker still gets a record; a price
            // string of 12 becomes 12.
            float value = 0f;
            float.TryParse(price_yuan, out value);
            SingletonMono<GameworksTrackerMgr>.Instance.GetPlugin().OnRecordPurchaseRequest(orderId, productId,
                value, currencyType, paymentMethod);
        }

        /// <summary>
        /// 购买成功时的数据统计
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="productId"></param>
        /// <param name="price_yuan"></param>
        /// <param name="currencyType"></param>
        /// <param name="paymentMethod"></param>
        public void OnRecordPurchaseSuccsee(string orderId, string productId, string price_yuan,
            string currencyType, string paymentMethod)
        {
            float value = 0f;
            // Same parsing rule as the request record: text that does not parse is recorded as
            // price 0.
            float.TryParse(price_yuan, out value);
            SingletonMono<GameworksTrackerMgr>.Instance.GetPlugin().OnRecordPurchaseSuccess(orderId, productId,
                value, currencyType, paymentMethod);

        }

        /// <summary>
        /// 购买失败时的数据统计
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="productId"></param>
        public void OnRecordPurchaseFail(string orderId, string productId)
        {
        }

        /// <summary>
        /// 当只使用推送到支付平台的回调时
        /// 区服务端发放物品成功后的记录
        /// </summary>
        /// <param name="tradeNo"></param>
        /// <param name="productId"></param>
        /// <param name="price_yuan"></param>
        /// <param name="currencyType"></param>
        /// <param name="tradeType">为与其他平台统一 改用 tradeType 代替paymentMethod</param>
        public void OnRecordPurchaseSuccessOnly(string tradeNo, string productId, string price_yuan,
          string currencyType, string tradeType)
        {
            // Sends a request record and then a success record with identical values, for flows
            // where only the success notice is received.
            float value = 0f;
            float.TryParse(price_yuan, out value);
            SingletonMono<GameworksTrackerMgr>.Instance.GetPlugin().OnRecordPurchaseRequest(
            tradeNo, productId, value, currencyType, tradeType);
            SingletonMono<GameworksTrackerMgr>.Instance.GetPlugin().OnRecordPurchaseSuccess(
            tradeNo, productId, value, currencyType, tradeType);
        }

        #endregion

        #region 回调函数
        /// <summary>
        /// Set by RestorePurchases and not cleared after OnRestoreCallback delivers, so a later
        /// restore reply still reaches the last delegate.
        /// </summary>
        private Action<string[]> restoreDelegate;

        public void OnProcessPurchaseCallback(string callbackStr)
        {
            // The guard is released before the payload is inspected, so a new purchase may begin
            // even when this reply turns out malformed.
            isPurchasing = false;
            Debug.LogWarning("OnProcessPurchaseCallback" + callbackStr);

            if (callbackStr.Contains(","))
            {
                // Expects at least three comma-separated fields in the order product ID, result
                // code, order ID; for a reply gem_10,9000,A1 the product is gem_10, the code
                // equals RESULT_CODE_SUCCESS and A1 is the order.
                var resArr = callbackStr.Split(",".ToCharArray());
                var productInfo = resArr[0];
                var resultCode = resArr[1];
                var orderId = resArr[2];

                if (resultCode.Equals(GamepayConst.RESULT_CODE_SUCCESS))
                {
                    if (GetProductDictionary().ContainsKey(productInfo))
                    {
                        GameStoreProduct product = GetProductDictionary()[productInfo];
                        //--记录到数数上
                        GProductPrice price = SingletonMono<GameworkPaymentMgr>.Instance.GetLocalPrice(productInfo);

                        // The success is recorded only when the price table holds this product;
                        // otherwise GetLocalPrice's default price is fetched but not used.
                        if (GameworkPaymentMgr.PriceDict.ContainsKey(productInfo))
                        {
                            OnRecordPurchaseSuccsee(orderId, productInfo, price.Price,
                                price.CurrencyType, lastPaymentMethod);
                        }

                        // The catalog's Consumable flag picks the delegate, and all three
                        // delegates are cleared only after a success delegate has run.
                        if (product.Consumable)
                        {
                            Debug.LogWarning("consumableDelegate" + callbackStr);
                            if (consumableDelegate != null)
                            {
                                consumableDelegate.Invoke(new PaymentCallbackMsg(callbackStr));
                                consumableDelegate = null;
                                nonconsumableDelegate = null;
                                failDelegate = null;
                                return;
                            }
                        }
                        else
                        {
                            Debug.LogWarning("nonconsumableDelegate" + callbackStr);
                            if (nonconsumableDelegate != null)
                            {
                                nonconsumableDelegate.Invoke(new PaymentCallbackMsg(callbackStr));
                                consumableDelegate = null;
                                nonconsumableDelegate = null;
                                failDelegate = null;
                                return;
                            }
                        }
                    }
                    else
                    {
                        // A success for a product missing from the catalog is reported to the fail
                        // delegate with the raw reply.
                        if (failDelegate != null)
                        {
                            failDelegate.Invoke(new PaymentCallbackMsg(callbackStr));
                        }
                        return;
                    }
                }
                else
                {
                    // Any result code other than success goes to the fail delegate with the raw
                    // reply.
                    if (failDelegate != null)
                    {
                        failDelegate.Invoke(new PaymentCallbackMsg(callbackStr));
                    }
                    return;
                }

            }
            else
            {
                // A reply with no comma at all is treated as a failure.
                if (failDelegate != null)
                {
                    failDelegate.Invoke(new PaymentCallbackMsg(callbackStr));
                }
                return;
            }

            // Reached only for a success on a known product whose matching success delegate is
            // null; the fail delegate then receives the raw reply.
            if (failDelegate != null)
            {
                failDelegate.Invoke(new PaymentCallbackMsg(callbackStr));
            }
        }

        public void OnPurchaseFailedCallback(string callbackStr)
        {
            // Releases the guard and forwards the raw reply to the fail delegate, if one is set.
            isPurchasing = false;
            Debug.LogWarning("OnPurchaseFailedCallback");
            if (failDelegate != null)
            {
                failDelegate.Invoke(new PaymentCallbackMsg(callbackStr));
            }
        }

        public void OnRestoreCallback(string callbackStr)
        {
            List<string> purchasedItems = new List<string>();
            Dictionary<string, string> itemStateDict = new Dictionary<string, string>();
            // The reply is a JSON object mapping product ID to a state string; text without
            // braces, or that fails to parse, leaves the dictionary empty and yields an empty
            // array.
            if (callbackStr.Contains("{") && callbackStr.Contains("}"))
            {
                try
                {
                    itemStateDict = FrameworkUtils.JsonDeserialize<Dictionary<string, string>>(callbackStr);
                }
                catch (Exception)
                {
                }
            }

            foreach (string key in itemStateDict.Keys)
            {
                // Only the exact, case-sensitive string "true" counts: {"a":"true","b":"TRUE"}
                // yields just a.
                if (itemStateDict[key].Equals("true"))
                {
                    purchasedItems.Add(key);
                }
            }

            string[] purchasedItemIds = purchasedItems.ToArray();

            //-----------------
            if (restoreDelegate != null)
            {
                Debug.LogWarning("OnRestoreCallback:" + callbackStr);
                restoreDelegate.Invoke(purchasedItemIds);
                // Saving runs after the delegate returns, and only when a delegate was set.
                SavePaymentState();
            }
            else
            {
                Debug.LogWarning("OnRestoreCallback delegate is null");
                restoreDelegate = null;
            }
        }

        public void OnRequestPurchaseCallback(string callback)
        {
            Debug.LogWarning("OnRequestPurchaseCallback :" + callback);
            string productId = string.Empty;
            string productName = string.Empty;
            string productDesc = string.Empty;
            string orderId = string.Empty;
            if (callback.Contains(","))
            {
                string[] orderArray = callback.Split(new char[] { ',' });
                // Payloads with fewer than four comma-separated fields are ignored entirely,
                // including the lastPaymentMethod update.
                if (orderArray.Length >= 4)
                {
                    productId = orderArray[0];
                    productName = orderArray[1];
                    productDesc = orderArray[2];
                    orderId = orderArray[3];

                    lastPaymentMethod = orderId;
                    //--记录到数数上
                    GProductPrice price = SingletonMono<GameworkPaymentMgr>.Instance.GetLocalPrice(productName);
                    OnRecordPurchaseRequest(productId, productName, price.Price,
                        price.CurrencyType, orderId);
                }
            }
        }

        public void OnLoginFailed(string callback)
        {
            if (_cachedLoginCallback != null)
            {
                _cachedLoginCallback.OnLoginFailed(callback);
            }

            // Cleared whether or not a callback was waiting, so each login answer is delivered at
            // most once.
            _cachedLoginCallback = null;
        }

        public void OnLoginComplete(string callback)
        {
            if (_cachedLoginCallback != null)
            {
                _cachedLoginCallback.OnLoginComplete(callback);
            }

            _cachedLoginCallback = null;
        }


        public void OnPriceGetCallback(string callback)
        {
            Debug.LogWarning("OnPriceGetCallback :" + callback);
            if (callback.Contains("{") && callback.Contains("}"))
            {
                try
                {
                    // A successful parse replaces the whole static PriceDict, dropping entries the
                    // new table lacks; a parse error is logged and the old table stays.
                    GameworkPaymentMgr.PriceDict = FrameworkUtils.JsonDeserialize<Dictionary<string, GProductPrice>>(callback);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message.ToString());
                }
            }

            // The raw string is passed on whether or not it parsed, even when it held no braces.
            if (onPriceTableGet != null)
            {
                onPriceTableGet(callback);
            }
        }

        #endregion

        #region 安卓本地方法
        /// <summary>
        /// 调起支付
        /// </summary>
        /// <param name="order"></param>
        internal void Internal_PurchaseItem(string order)
        {
            // Each of these helpers fetches the bridge singleton anew through GetInstance instead
            // of using mBridgeInstance, so they work before Init.
            var execPurchItem = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            execPurchItem.Call("PurchaseItem", new object[]
            { //穿入订单字符串
                order
            });
        }

        /// <summary>
        /// 查询历史
        /// </summary>
        internal void Internal_RestorePurchase()
        {
            var execRestorePurchase = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            execRestorePurchase.Call("RestorePurchase");
        }

        /// <summary>
        /// 获取网络连接状态与IMEI号
        /// </summary>
        internal bool Internal_GetNetworkAndIMEI()
        {
            var execGetNetState = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");

            // Returns the Java method's bool; BuyProduct treats false as no network.
            return execGetNetState.Call<bool>("GetNetworkAndIMEI"
            );
        }

        internal string Internal_ReadFromAssets(string configName)
        {
            var execReadFromAssets = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            Debug.Log("[PAYMENTMGR] Internal_ReadFromAssets:" + configName);
            // Returns the named asset file's text as the bridge gives it, after logging it in
            // full.
            var outputStr = execReadFromAssets.Call<string>("ReadTextFileFromAssets", new object[]{configName});
            Debug.Log(outputStr);
            return outputStr;
        }

        internal void Internal_SavePayState()
        {
            AndroidJavaObject execSavePayState = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            // Also called from SavePaymentState and after a restore reply is delivered.
            execSavePayState.Call("SaveInventory");
        }

        internal void Internal_GetPriceTable()
        {
            AndroidJavaObject execGetPriceTable = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            // Only triggers the request; the table arrives in OnPriceGetCallback.
            execGetPriceTable.Call("GetPriceTable");
        }
        #endregion

        /// <summary>
        /// Registered by Awake or OnEnable and cleared only by OnDestroy of the registered
        /// instance.
        /// </summary>
        private static GameworkPaymentAndroidMgr s_instance = null;

        /// <summary>
        /// Set once by Init and never reset in this class.
        /// </summary>
        private bool m_bInitialized;
        /// <summary>
        /// True from BuyProduct until a purchase callback or a non-sending BuyProduct exit clears
        /// it; BuyConsumable refuses new purchases while it is set.
        /// </summary>
        bool isPurchasing = false;

        /// <summary>
        /// Bridge object used by SetEnvironment, Login, ShowSystemAlert and EnablePaymentSandbox;
        /// assigned by Init or lazily by whichever of those runs first.
        /// </summary>
        private AndroidJavaObject mBridgeInstance;
    }
}
