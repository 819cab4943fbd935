/*
 * Completes payment flows locally, with no store behind them. The manager is a singleton that
 * survives scene loads. Products are registered into the product dictionary held by the
 * GameworkPaymentMgr singleton. A purchase looks the product up there and, if it is found, opens a
 * confirmation dialog that reports the player's choice through the caller's delegates. Init,
 * Login, restore and the price table answer at once with empty results, and the string callback
 * methods do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.norriria.gameworks
{
    [DisallowMultipleComponent]
    public class GameworkPaymentPCStubMgr : MonoBehaviour, IStoreCallback, IPaymentMgr
    {
        static GameworkPaymentPCStubMgr s_instance = null;

        /// <summary>
        /// Creating the object adds the component, whose Awake runs during AddComponent and stores
        /// it in s_instance, so later reads return the same manager.
        /// </summary>
        public static GameworkPaymentPCStubMgr Instance {
            get {
                if (s_instance == null) {
                    GameworkPaymentPCStubMgr mgr = new GameObject("GameworkPaymentAndroidMgr")
                        .AddComponent<GameworkPaymentPCStubMgr>();
                    return mgr;
                } else {
                    return s_instance;
                }
            }
        }
        
        bool m_bInitialized = false;

        System.Action onInitAction;
        System.Action<string> onPriceTableGet;
        
        System.Action<IPaymentCallbackMsg> consumableDelegate;
        System.Action<IPaymentCallbackMsg> nonconsumableDelegate;
        System.Action<IPaymentCallbackMsg> failDelegate;
        System.Action<string[]> restoreDelegate;

        public static bool Initialized {
            get {
                return Instance.m_bInitialized;
            }
        }

        /// <summary>
        /// A second manager destroys itself so only the first survives, and the survivor is kept
        /// across scene loads.
        /// </summary>
        void Awake() {
            if (s_instance != null) {
                Destroy(gameObject);
                return;
            }
            s_instance = this;
            DontDestroyOnLoad(gameObject);
        }

        void OnEnable() {
            if (s_instance == null) {
                s_instance = this;
            }
            if (!m_bInitialized) {
                return;
            }
        }

        void OnDestroy() {
            // Only the registered instance clears the static reference, so destroying a duplicate
            // in Awake leaves the real one in place.
            if (s_instance != this) {
                return;
            }
            s_instance = null;

            if (!m_bInitialized) {
                return;
            }
        }

        void Update()
        {
            if (!m_bInitialized) {
                return;
            }

        }

        public void OnProcessPurchaseCallback(string callback) {
        }

        public void OnPurchaseFailedCallback(string callback) {
        }

        public void OnRestoreCallback(string callback) {
        }

        public void OnRequestPurchaseCallback(string callback) {
        }

        public void OnPriceGetCallback(string callback) {
        }

        /// <summary>
        /// Runs once. The flag is set before the callback, so repeated calls return without calling
        /// it again, including a call made from inside the callback.
        /// </summary>
        public void Init(Action onInitCallback) {

            if (m_bInitialized) {
                return;
            }

            m_bInitialized = true;

            onInitAction = onInitCallback;
            Debug.LogWarning("GameworkPaymentPCStubMgr::Init()");
            if (onInitAction != null) {
                onInitAction();
            }
        }

        public void Login(ILoginCallback pLoginCallback) {
            
            if (pLoginCallback != null) {
                // Reports success at once with an empty string.
                pLoginCallback.OnLoginComplete(string.Empty);
            }
        }


        public void AddProducts(GameStoreProduct product)
        {
            // The first product registered under an ID is kept, and later ones with the same ID
            // are ignored.
            if (!SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary.ContainsKey(product.ProductID))
            {
                Debug.Log("[GameworkPaymentPCStubMgr]add product " + product.ProductID);
                SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary.Add(product.ProductID, product);
            }
        }

        public void SetEnvironment()
        {
        }

        /// <summary>
        /// Handles both consumable and non-consumable products. The delegates are kept only for
        /// this one purchase, and BuyProduct clears them again.
        /// </summary>
        public void BuyConsumable(GameStorePurchaserOptions options)
        {
            this.consumableDelegate = options.consumableDelegate;
            this.nonconsumableDelegate = options.nonconsumableDelegate;
            this.failDelegate = options.failDelegate;
            this.BuyProduct(options.product);
        }
        void BuyProduct(string curProductID)
        {
			if (this.GetProductDictionary().ContainsKey(curProductID)) {
                Debug.Log("product found :" + curProductID);
				GameStoreProduct gameStoreProduct = this.GetProductDictionary()[curProductID];
				// The product's Consumable flag picks which success delegate the dialog gets. If
				// that delegate is null, no dialog opens and no callback fires at all.
				if (gameStoreProduct.Consumable) {
					if (this.consumableDelegate != null) {
                        Debug.Log("consumableDelegate found :" + curProductID);
						var dialog = UnityEngine.Object.Instantiate<FakeStoreDialog>(Resources.Load<FakeStoreDialog>("UI/_Gameworks_FakeStoreDialog"));
						// Parenting the dialog to the manager keeps it alive across scene loads
						// along with the manager.
						dialog.gameObject.transform.SetParent(this.gameObject.transform);
						dialog.ButItem(curProductID, this.consumableDelegate, this.failDelegate);
					}
				} else {
					if (this.nonconsumableDelegate != null) {
                        Debug.Log("nonconsumableDelegate found :" + curProductID);
						var dialog = UnityEngine.Object.Instantiate<FakeStoreDialog>(Resources.Load<FakeStoreDialog>("UI/_Gameworks_FakeStoreDialog"));
						dialog.gameObject.transform.SetParent(this.gameObject.transform);
						dialog.ButItem(curProductID, this.nonconsumableDelegate, this.failDelegate);
					}
				}
			} else {
                string errorMsg = "product not found";

                const string msg = "暂时无法购买指定的商品";
                // The alert only logs the localized title and message. The caller learns of the
                // failure through failDelegate with "product not found".
                ShowSystemAlert("错误", msg);

				if(this.failDelegate != null)this.failDelegate(new PaymentCallbackMsg(errorMsg));
				this.consumableDelegate = null;
				this.nonconsumableDelegate = null;
				this.failDelegate = null;
                return;
			}
			// Clearing does not affect an open dialog, which holds its own references to the
			// delegates.
			this.consumableDelegate = null;
			this.nonconsumableDelegate = null;
			this.failDelegate = null;
        }

        public void RestorePurchases(Action<string[]> p)
        {
            this.restoreDelegate = null;
			Debug.LogWarning("RestorePurchasesore ");
            this.restoreDelegate = p;
            // Restore reports an empty list right away, and p must not be null.
            this.restoreDelegate(new string[0]);
        }

        public void GetPriceTable(Action<string> onPriceTableGetcallback)
        {
            // The price table is always an empty JSON object.
            onPriceTableGetcallback("{}");
        }

        public void ShowSystemAlert(string title, string desc) {
            Debug.Log(title +":"+ desc);
        }

        public void EnablePaymentSandbox(bool actived) {
            Debug.LogFormat("Sandbox enabled :{0}", actived);
        }

        public Dictionary<string, GameStoreProduct> GetProductDictionary()
		{
		    return SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary;
		}

    }
}
