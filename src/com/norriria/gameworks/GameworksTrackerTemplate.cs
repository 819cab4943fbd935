/*
 * Defines the base set of analytics hooks a tracker component exposes: setup, channel lookup, user
 * and server recording, purchase stages and ad results. Every method is virtual with an empty or
 * fixed body, so a subclass overrides only the hooks its service supports, and any hook it leaves
 * alone does nothing.
 */
using UnityEngine;
namespace com.norriria.gameworks
{
    /// <summary>
    /// 使用方法：
    /// 1，请先挂载本脚本到一个 Unity Object 上.
    /// 2，随后填入RecorderConfig 必备的Analytics配置，可以填写多个服务，如果没有使用的服务请留空.
    /// 3，调用函数时，使用 GameworksTracker.instance.RecordXXXXX( ... ); 的形式调用
    /// 4，如果需要调用本类已定义以外的函数，则需要在继承类中重写.
    /// =============================================================
    /// ADAnalyticsType
    ///      BANNER,//Banner
    ///      INST,//插屏
    ///      VIDEO//视频
    /// </summary>
    public abstract class GameworksTrackerTemplate : UnityEngine.MonoBehaviour
    {
        public virtual void Init() { }
        /// <summary>
        /// Fallback channel ID when a subclass does not override this; the derived tracker returns
        /// the same string when it has no loaded config.
        /// </summary>
        public virtual string GetChannelID()
        {
            return "dornerex";
        }
        public virtual void SetChargeRecordEnabled(bool value) { }
        public virtual void RecordUser() { }
        public virtual void RecordServer(string serverName) { }
        public virtual void OnRecordPurchaseRequest(string orderId, string productId, float price, string currencyType, string paymentMethod) { }
        public virtual void OnRecordPurchaseSuccess(string orderId, string productId, float price, string currencyType, string paymentMethod) { }
        public virtual void OnRecordPurchaseFail(string orderId, string productId) { }
        public virtual void OnRecordPurchaseSuccessOnly(string orderId, string productId, float price, string currencyType, string paymentMethod) { }
        public virtual void OnRecordAdEvent(ADAnalyticsType adType, bool isSuccess) { }
    }
}
