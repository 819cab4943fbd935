using System;
using System.Collections.Generic;

namespace com.norriria.gameworks
{
    /// <summary>
    /// A store platform's payment manager, and the GameworkPaymentMgr front that hands on to it.
    /// </summary>
    public interface IPaymentMgr
    {
        void Init(Action onInitAction);
        void AddProducts(GameStoreProduct product);
        void SetEnvironment();
        void Login(ILoginCallback pLoginCallback);
        void GetPriceTable(Action<string> onPriceTableGetcallback);
        void BuyConsumable(GameStorePurchaserOptions option);
        Dictionary<string, GameStoreProduct> GetProductDictionary();
        void RestorePurchases(Action<string[]> p);
        void EnablePaymentSandbox(bool value);
    }

    /// <summary>
    /// The answers the native store side sends back by method name.
    /// </summary>
    public interface IStoreCallback
    {
        void OnProcessPurchaseCallback(string callback);
        void OnPurchaseFailedCallback(string callback);
        void OnRestoreCallback(string callback);
        void OnRequestPurchaseCallback(string callback);
        void OnPriceGetCallback(string callback);
    }

    public interface ILoginCallback
    {
        void OnLoginComplete(string callback);
        void OnLoginFailed(string callback);
    }

    public interface IPaymentCallbackMsg
    {
        string GetMsg();
    }

    public enum E_GameStoreConsumable
    {
        Consumable,
        NonConsumable,
    }

    /// <summary>
    /// A product registered with the store. With only an ID given, the ID is also its name and
    /// description (the native side and the price table know products by ID).
    /// </summary>
    public class GameStoreProduct
    {
        public string ProductID;
        public string ProductName;
        public string ProductDesc;
        public bool Consumable;

        public GameStoreProduct(string productID, E_GameStoreConsumable consumable)
        {
            ProductID = productID;
            ProductName = productID;
            ProductDesc = productID;
            Consumable = consumable == E_GameStoreConsumable.Consumable;
        }

        public override string ToString()
        {
            return ProductID;
        }
    }

    /// <summary>
    /// One purchase: the product ID and the callbacks; only the slot matching the product's kind
    /// is called on success.
    /// </summary>
    public class GameStorePurchaserOptions
    {
        public string product;
        public Action<IPaymentCallbackMsg> consumableDelegate;
        public Action<IPaymentCallbackMsg> nonconsumableDelegate;
        public Action<IPaymentCallbackMsg> failDelegate;
    }

    /// <summary>
    /// The game's purchasable items (IAPProductstTable).
    /// </summary>
    public enum E_ITEMIAPType
    {
        ITEM0,
        ITEM120,
        ITEM600,
        ITEM1200,
        ITEM2400,
        ITEM4800,
        ITEM9600,
    }
}
