/*
 * Holds the plain data for product prices and payment results, and turns a JSON object keyed by
 * product ID into price entries.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace com.norriria.gameworks
{
    public class GProductPrice
    {
        public string ProductID;
        public string Price;
        public string LocalizedPrice;
        public string CurrencyType; //CNY/JPY/USD

        public GProductPrice()
        {
            
        }

        public GProductPrice(string productId, string price, string currencyType)
        {
            this.ProductID = productId;
            this.Price = price;
            // The localized price starts as the raw price string.
            this.LocalizedPrice = price;
            this.CurrencyType = currencyType;
        }

        public static GProductPrice GetDefaultPrice()
        {
            return new GProductPrice("null", "0", "CNY");
        }

        /// <summary>
        /// On a parse error the stack trace is logged and the empty dictionary is returned.
        /// Otherwise whatever the deserializer returns is passed through unchanged.
        /// </summary>
        public static Dictionary<string, GProductPrice> ParseJsonData(string value) {
            Dictionary<string, GProductPrice> dictionaryRet = new Dictionary<string, GProductPrice>();
            try {
                dictionaryRet = FrameworkUtils.JsonDeserialize<Dictionary<string, GProductPrice>>(value);
            } catch (Exception e) {
                Debug.LogError(e.StackTrace);
            }
            return dictionaryRet;
        }
    }

    public class PaymentCallbackMsg : IPaymentCallbackMsg
    {
        /// <summary>
        /// Starts empty, so the parameterless constructor gives GetMsg an empty string.
        /// </summary>
        string tMsg = string.Empty;
        public PaymentCallbackMsg()
        {
        }

        public PaymentCallbackMsg(string msg)
        {
            this.tMsg = msg;
        }

        public string GetMsg()
        {
            return tMsg;
        }

	}
}
