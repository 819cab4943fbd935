/*
 * Holds the in-app purchase catalogue as a static list of items. Each item pairs a game-side type
 * with a store purchase ID, icon key, consumable flag, display text and price strings. Lookups
 * scan the list in order and return the first match or null. UpdatePrice overwrites the price,
 * localized price and currency of entries whose purchase ID appears in a store price table.
 * GameProducts holds the purchase ID constants the list uses and answers whether an ID is
 * non-consumable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;

namespace Game.Managers
{
	public class IAPProductstTable
	{
		public static IAPProdcutItem GetItem(E_ITEMIAPType iaptype)
		{
			IAPProdcutItem item = null;

			// Linear scan returning the first entry with that type. The last two entries both use
			// ITEM9600, so this overload returns the consumable one listed first.
			for (int itemCount = 0; itemCount < Data.Count; itemCount++)
			{
				if (Data[itemCount].GameIAPType.Equals(iaptype))
				{
					item = Data[itemCount];
					break;
				}
			}

			return item;
		}
		public static IAPProdcutItem GetItem(string key)
		{
			IAPProdcutItem item = null;

			for (int itemCount = 0; itemCount < Data.Count; itemCount++)
			{
				// Compares lower-cased IDs, so lookups ignore case; a null key throws.
				if (Data[itemCount].PurchaseID.ToLower().Equals(key.ToLower()))
				{
					item = Data[itemCount];
					break;
				}
			}

			return item;
		}

		/// <summary>
		/// Price and LocalizedPrice start equal and in CNY. UpdatePrice replaces them for IDs the
		/// store reports, so entries it does not cover keep these values.
		/// </summary>
		public static List<IAPProdcutItem> Data = new List<IAPProdcutItem>()
		{
			new IAPProdcutItem(){ GameIAPType = E_ITEMIAPType.ITEM0, IconPath = "ITEM0", PurchaseID = GameProducts.ITEM0, IsConsumable = true, ItemName = "新手优惠礼包",ItemDesc = "新手优惠礼包", Price = "18" ,LocalizedPrice= "18", CurrencyType = "CNY",},
			new IAPProdcutItem(){ GameIAPType = E_ITEMIAPType.ITEM120, IconPath = "ITEM120", PurchaseID = GameProducts.ITEM120, IsConsumable = true, ItemName = "公主石100个",ItemDesc = "公主石100个", Price="3", LocalizedPrice="3", CurrencyType = "CNY",},
			new IAPProdcutItem(){ GameIAPType = E_ITEMIAPType.ITEM600, IconPath = "ITEM600", PurchaseID = GameProducts.ITEM600, IsConsumable = true, ItemName = "公主石550个",ItemDesc = "公主石550个", Price="18", LocalizedPrice="18", CurrencyType = "CNY",},
			new IAPProdcutItem(){ GameIAPType = E_ITEMIAPType.ITEM1200, IconPath = "ITEM1200", PurchaseID = GameProducts.ITEM1200, IsConsumable = true, ItemName = "公主石1150个",ItemDesc = "公主石1150个", Price="30", LocalizedPrice="30", CurrencyType = "CNY",},
			new IAPProdcutItem(){ GameIAPType = E_ITEMIAPType.ITEM2400, IconPath = "ITEM2400", PurchaseID = GameProducts.ITEM2400, IsConsumable = true, ItemName = "公主石2400个",ItemDesc = "公主石2400个", Price="60", LocalizedPrice="60", CurrencyType = "CNY",},
			new IAPProdcutItem(){ GameIAPType = E_ITEMIAPType.ITEM4800, IconPath = "ITEM4800", PurchaseID = GameProducts.ITEM4800, IsConsumable = true, ItemName = "公主石4800个",ItemDesc = "公主石4800个", Price="118", LocalizedPrice="118", CurrencyType = "CNY",},
			new IAPProdcutItem(){ GameIAPType = E_ITEMIAPType.ITEM9600, IconPath = "ITEM9600", PurchaseID = GameProducts.ITEM9600, IsConsumable = true, ItemName = "公主石10000个",ItemDesc = "公主石10000个", Price="228", LocalizedPrice="228", CurrencyType = "CNY",},
			
			new IAPProdcutItem(){ GameIAPType = E_ITEMIAPType.ITEM9600, IconPath = "ITEMTEST", PurchaseID = GameProducts.ITEMTEST, IsConsumable = false, ItemName = "公主石TEST",ItemDesc = "公主石TEST", Price="228", LocalizedPrice="228", CurrencyType = "CNY",},
		};

		public static void UpdatePrice(Dictionary<string, GProductPrice> priceTable)
		{
			for (int itemCount = 0; itemCount < Data.Count; itemCount++)
			{
				IAPProdcutItem item = Data[itemCount];
				// The table must be keyed by the exact purchase ID; unlike GetItem(string), this
				// match is case-sensitive.
				if (priceTable.ContainsKey(item.PurchaseID))
				{
					item.Price = priceTable[item.PurchaseID].Price;
					item.LocalizedPrice = priceTable[item.PurchaseID].LocalizedPrice;
					item.CurrencyType = priceTable[item.PurchaseID].CurrencyType;
					Data[itemCount] = item;
				}
			}
		}

		/// <summary>
		/// Delegates to the payment manager to turn a currency code into its display tag.
		/// </summary>
		public static string GetCurrencyTag(string currencyType)
		{
			return GameworkPaymentMgr.GetCurrencyTag(currencyType);
		}
	}

	/// <summary>
	/// Mutable per-product record whose prices are kept as display strings, not numbers.
	/// </summary>
	public class IAPProdcutItem
	{
		public E_ITEMIAPType GameIAPType;
		public string IconPath;
		public string PurchaseID;
		public bool IsConsumable;
		public string ItemName;
		public string ItemDesc;

		public string Price;
		public string LocalizedPrice;
		public string CurrencyType = "CNY";
	}

	public class GameProducts
	{
		public const string ITEM0	              = "com.pujiadev.sdprincess.item0";
		public const string ITEM120	              = "com.pujiadev.sdprincess.item120";
		public const string ITEM600	              = "com.pujiadev.sdprincess.item600";
		public const string ITEM1200	          = "com.pujiadev.sdprincess.item1200";
		public const string ITEM2400	          = "com.pujiadev.sdprincess.item2400";
		public const string ITEM4800	          = "com.pujiadev.sdprincess.item4800";
		public const string ITEM9600	          = "com.pujiadev.sdprincess.item9600";
		
		public const string ITEMTEST	                 = "com.pujiadev.sdprincess.itemtest";
		
		/// <summary>
		/// Returns true only for a listed ID whose IsConsumable is false; unknown IDs give false,
		/// and the match is case-sensitive. For example, ITEMTEST gives true and ITEM120 gives
		/// false.
		/// </summary>
		public static bool IsNoncosumable(string id)
		{
			for (int itemCount = 0; itemCount < IAPProductstTable.Data.Count; itemCount++)
			{
				if (IAPProductstTable.Data[itemCount].PurchaseID.Equals(id))
					return IAPProductstTable.Data[itemCount].IsConsumable == true ? false : true;
			}
			return false;
		}
	}
}
