// Stand-in for the TalkingData analytics SDK as wrapped by Norriria.MiBoSDK. Nothing is sent
// anywhere: each session, event, account and order is written to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Norriria.MiBoSDK
{
    public enum TalkingDataAccountType
    {
        ANONYMOUS
    }

    public class TalkingDataOrder
    {
        string orderId;
        int amount;
        string currencyType;
        readonly List<string> items = new List<string>();

        public static TalkingDataOrder CreateOrder(string orderId, int amount, string currencyType)
        {
            return new TalkingDataOrder { orderId = orderId, amount = amount, currencyType = currencyType };
        }

        public TalkingDataOrder AddItem(string itemId, string category, string name, int unitPrice, int count)
        {
            items.Add(itemId + "/" + category + "/" + name + " " + unitPrice + "x" + count);
            return this;
        }

        internal string Describe()
        {
            return orderId + " " + amount + " " + currencyType + " [" + string.Join(", ", items) + "]";
        }
    }

    public static class TalkingDataPlugin
    {
        public static void SessionStarted(string appId, string channelId)
        {
            Debug.Log("[TalkingData] session app=" + appId + " channel=" + channelId);
        }

        public static void TrackEventWithParameters(string eventId, string label, Dictionary<string, object> parameters)
        {
            Debug.Log("[TalkingData] event " + eventId + " " + label + " {" +
                string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
        }

        public static void OnRegister(string accountId, TalkingDataAccountType type, string name)
        {
            Debug.Log("[TalkingData] register " + accountId + " " + type + " " + name);
        }

        public static void OnPlaceOrder(string accountId, TalkingDataOrder order)
        {
            Debug.Log("[TalkingData] place order " + accountId + " " + order.Describe());
        }

        public static void OnOrderPaySucc(string accountId, string payType, TalkingDataOrder order)
        {
            Debug.Log("[TalkingData] order paid " + accountId + " " + payType + " " + order.Describe());
        }
    }
}
