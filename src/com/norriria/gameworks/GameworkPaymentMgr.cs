/*
 * Fronts the store for game code and forwards each request to the IPaymentMgr chosen in Init,
 * which is always the Android manager. Before Init the catalog lives only in ProductDictionary,
 * which the Android manager also reads and writes, so products added either way end up in one
 * place. Purchases and restores are passed on after a half-second coroutine delay, and the static
 * PriceDict, filled from the bridge's price reply, supplies local prices.
 */
using GameCorePlatformSDK.Business;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;

namespace com.norriria.gameworks
{
    //------说明：各平台的购买功能流程，以Purchase系列命令开始
    public class GameworkPaymentMgr : SingletonMono<GameworkPaymentMgr>, IPaymentMgr
    {
        /// <summary>
        /// Null until Init; SetEnvironment, Login and GetPriceTable call through it without a
        /// check, so Init must come first.
        /// </summary>
        private IPaymentMgr platformPayMgr;

        private bool isInit = false;
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="onInitAction">当初始化完毕时候调用</param>
        public void Init(Action onInitAction)
        {
            // Repeated calls return here, so the init callback passed to any later call is
            // ignored.
            if (isInit)
            {
                return;
            }
            isInit = true;

            GameworkPaymentAndroidMgr.Instance.Init(onInitAction);
            platformPayMgr = GameworkPaymentAndroidMgr.Instance;
        }

        //下面及的方法都需要在SetEnvironment之前调用
        //BuyProduct->BuyConsumable/BuyConsumable->BuyProduct->purchase
        //RestorePurchase,SavePaymentState
        internal Dictionary<string, GameStoreProduct> ProductDictionary = new Dictionary<string, GameStoreProduct>();

        /// <summary>
        /// 增加商品，和购买使用的商品ID
        /// </summary>
        /// <param name="product"></param>
        public void AddProducts(GameStoreProduct product)
        {
            // Both branches add to this singleton's ProductDictionary, because the Android manager
            // writes into it too; duplicate IDs are ignored either way.
            if (platformPayMgr != null)
            {
                platformPayMgr.AddProducts(product);
            }
            else if (!SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary.ContainsKey(product.ProductID))
            {
                Debug.Log("[GameworksPaymentAndroidMgr]add product " + product.ProductID);
                SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary.Add(product.ProductID, product);
            }
        }

        private bool bIsEnvSet = false;
        /// <summary>
        /// 设置环境变量
        /// </summary>
        public void SetEnvironment()
        {
            bIsEnvSet = true;

            platformPayMgr.SetEnvironment();
        }

        public void Login(ILoginCallback pLoginCallback)
        {
            platformPayMgr.Login(pLoginCallback);
        }

        /// <summary>
        /// 叫平台去拿商品价格表
        /// </summary>
        /// <param name="onPriceTableGetcallback"></param>
        public void GetPriceTable(Action<string> onPriceTableGetcallback)
        {
            platformPayMgr.GetPriceTable(onPriceTableGetcallback);
        }

        /// <summary>
        /// 购买商品
        /// </summary>
        /// <param name="productID">商品ID，参考AddProduct方法</param>
        /// <param name="successCallback">购买成功之后的回调</param>
        /// <param name="failCallback">失败回调</param>
        public void BuyProduct(string productID, Action<IPaymentCallbackMsg> successCallback,
            Action<IPaymentCallbackMsg> failCallback)
        {
            // A missing SetEnvironment is only logged; the purchase still goes ahead.
            if (!bIsEnvSet)
            {
                Debug.LogError("[GameworksPaymentMgr] ERROR : Please SetEnvironment first.");
            }

            // An unknown ID logs and returns without calling failCallback, so the caller is never
            // told.
            if (!SingletonMono<GameworkPaymentMgr>.Instance.GetProductDictionary().ContainsKey(productID))
            {
                Debug.LogErrorFormat("[GameworksPaymentMgr] product_id: [{0}] not exist, please try AddProducts()", productID);
                return;
            }

            var product = SingletonMono<GameworkPaymentMgr>.Instance.GetProductDictionary()[productID];
            GameStorePurchaserOptions option;
            // The single success callback goes into the slot matching the product's Consumable
            // flag, and the other slot stays null.
            if (product.Consumable)
            {
                option = new GameStorePurchaserOptions() { product = productID, consumableDelegate = successCallback, nonconsumableDelegate = null, failDelegate = failCallback };
            }
            else
            {
                option = new GameStorePurchaserOptions() { product = productID, consumableDelegate = null, nonconsumableDelegate = successCallback, failDelegate = failCallback };
            }

            BuyProduct(option);
        }

        public void BuyProduct(GameStorePurchaserOptions option)
        {
            // This overload skips the catalog and environment checks done by the one above.
            StartCoroutine(CBuyItemAsync(option, 0.5f));
        }

        private IEnumerator CBuyItemAsync(GameStorePurchaserOptions option, float time)
        {
            // WaitForSeconds uses scaled time, so while Time.timeScale is 0 the purchase does not
            // proceed.
            yield return new WaitForSeconds(time);

            // If no platform manager exists when the delay ends, the purchase is dropped without
            // any callback.
            if (platformPayMgr != null)
            {
                platformPayMgr.BuyConsumable(option);
            }
        }

        [Obsolete]
        public void BuyConsumable(GameStorePurchaserOptions option)
        {
            if (platformPayMgr != null)
            {
                platformPayMgr.BuyConsumable(option);
            }
        }

        /// <summary>
        /// 获取商品列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, GameStoreProduct> GetProductDictionary()
        {
            // Before Init this returns the local dictionary, which is the same object the Android
            // manager returns afterwards.
            if (platformPayMgr != null)
            {
                return platformPayMgr.GetProductDictionary();
            }
            else
            {
                return ProductDictionary;
            }
        }

        /// <summary>
        /// 恢复购买记录
        /// 调用时，各个平台应该记录已购买项目
        /// </summary>
        /// <param name="p"></param>
        public void RestorePurchases(Action<string[]> p)
        {
            // Also deferred half a second; with no platform manager p is never called.
            StartCoroutine(CallOnDelay(0.5f, () =>
            {
                if (platformPayMgr != null)
                {
                    platformPayMgr.RestorePurchases(p);
                }
            }));
        }

        /// <summary>
        /// 仅开启模拟器（一般用于调试程序）
        /// </summary>
        /// <param name="value"></param>
        public void EnablePaymentSandbox(bool value)
        {
            if (platformPayMgr != null)
            {
                platformPayMgr.EnablePaymentSandbox(value);
            }
        }

        /// <summary>
        /// Static, so one table is shared by every instance; OnPriceGetCallback replaces it
        /// wholesale.
        /// </summary>
        internal static Dictionary<string, GProductPrice> PriceDict = new Dictionary<string, GProductPrice>();
        
        public GProductPrice GetLocalPrice(string productId)
        {
            if (PriceDict.ContainsKey(productId))
            {
                return PriceDict[productId];
            }
            else
            {
                // A product with no entry gets GProductPrice's default price, not null.
                return GProductPrice.GetDefaultPrice();
            }
        }

        public static string GetCurrencyTag(string CurrencyType)
        {
            // Case-insensitive through ToUpper; CNY and JPY share one sign and any unlisted code
            // gives "$", while "eur" gives "€".
            if (CurrencyType.ToUpper().Equals("CNY")) return "￥";
            else if (CurrencyType.ToUpper().Equals("JPY")) return "￥";
            else if (CurrencyType.ToUpper().Equals("EUR")) return "€";
            else if (CurrencyType.ToUpper().Equals("GBP")) return "£";
            else return "$";
        }

        private IEnumerator CallOnDelay(float time, Action evt)
        {
            yield return new WaitForSeconds(time);
            // A null action is skipped after the delay.
            evt?.Invoke();
        }
    }
}
