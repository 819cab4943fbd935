/*
 * Static entry point for in-app purchases on top of GameworkPaymentMgr. Init runs once. It starts
 * the payment manager with a callback that refreshes prices into IAPProductstTable, registers
 * every table product as consumable or non-consumable, then sets the environment. BuyItem looks a
 * product up by type or id and hands it to Buyinternal, which fills the success delegate that
 * matches the item's kind. Results reach the caller as a product id on success or a message on
 * failure.
 */
using System;
using UnityEngine;
using com.norriria.gameworks;
using Game.Managers;

public class GameIAPManager
{
    private static bool IsInitialized = false;
    public static void Init()
    {
        if(IsInitialized)
        {
            return;
        }
        // Set before InitAllProducts, so any later Init call returns at once.
        IsInitialized = true;
        InitAllProducts();
    }

    private static void InitAllProducts()
    {
        SingletonMono<GameworkPaymentMgr>.Instance.Init(()=>{
            // When the payment manager's init callback fires, prices are fetched and written into
            // the table, and then the empty UpdateItems runs.
            RequestNetworkPrice(UpdateItems);
        });

        foreach(var item in IAPProductstTable.Data)
        {
            if(item.IsConsumable)
            {
                SingletonMono<GameworkPaymentMgr>.Instance.AddProducts(new GameStoreProduct(item.PurchaseID, E_GameStoreConsumable.Consumable));
            }
            else
            {
                SingletonMono<GameworkPaymentMgr>.Instance.AddProducts(new GameStoreProduct(item.PurchaseID, E_GameStoreConsumable.NonConsumable));
            }
        }

        SingletonMono<GameworkPaymentMgr>.Instance.SetEnvironment();
    }

    public static void RequestNetworkPrice(Action onDoneAction)
    {
        SingletonMono<GameworkPaymentMgr>.Instance.GetPriceTable((p)=>{
            IAPProductstTable.UpdatePrice(GameworkPaymentMgr.PriceDict);

            onDoneAction();
        });
    }

    static void UpdateItems()
    {
    }


    public static void BuyItem(E_ITEMIAPType type, Action<string>onSuccess, Action<string> onFail)
    {
        var item = IAPProductstTable.GetItem(type);
        if(item != null){
            // Delegates to the string overload using the table's purchase id.
            BuyItem(item.PurchaseID, onSuccess, onFail);
        }else{
            if(onFail != null){
                onFail("[6001]错误的参数，当前商品已下架，请稍后重试。");
            }
        }
    }

    public static void BuyItem(string productId, Action<string>onSuccess, Action<string> onFail)
    {
        Debug.LogFormat("GameIAPManager::BuyItem(),{0}", productId);
        var item = IAPProductstTable.GetItem(productId);
        if(item == null)
        {
            if(onFail != null)
            {
                onFail("IAPProdcutItem is null, check your productId: " + productId);
            }
            return;
        }

        Buyinternal(item, (msg)=>{
            if(onSuccess != null)
            {
                // The caller gets the product id back, not the payment message.
                onSuccess(productId);
            }
        }, (msg)=>{
            if(onFail != null)
            {
                onFail(msg.GetMsg());
            }
        });
    }

    private static void Buyinternal(IAPProdcutItem item, Action<IPaymentCallbackMsg>successCallback,Action<IPaymentCallbackMsg> failCallback)
    {
        // Only the delegate matching the item's consumable flag is set; the other stays null.
        if(item.IsConsumable)
        {
            SingletonMono<GameworkPaymentMgr>.Instance.BuyProduct(new GameStorePurchaserOptions(){
                                                                    product = item.PurchaseID,
                                                                    consumableDelegate = successCallback,
                                                                    nonconsumableDelegate = null,
                                                                    failDelegate = failCallback
                                                                });
        }
        else
        {
            SingletonMono<GameworkPaymentMgr>.Instance.BuyProduct(new GameStorePurchaserOptions(){
                                                                    product = item.PurchaseID,
                                                                    consumableDelegate = null,
                                                                    nonconsumableDelegate = successCallback,
                                                                    failDelegate = failCallback
                                                                });
        }
    }

    public static void RestorePurchase(Action<string[]> onDoneAction)
    {
        SingletonMono<GameworkPaymentMgr>.Instance.RestorePurchases(onDoneAction);
    }


    public static string GetCurrencyTag(string tag)
    {
        return GameworkPaymentMgr.GetCurrencyTag(tag);
    }

    public static string GetPriceLabelByIndex(int no)
    {
        // no must be a valid index into IAPProductstTable.Data. The label is the currency tag and
        // price, then a space and the currency type: with tag "$", Price 0.99 and CurrencyType
        // "USD" it reads "$0.99 USD".
        return string.Format("{0}{1} {2}", GetCurrencyTag(IAPProductstTable.Data[no].CurrencyType),
                                            IAPProductstTable.Data[no].Price,
                                            IAPProductstTable.Data[no].CurrencyType);
    }

}
