/*
 * Editor and fallback ad plugin that shows nothing. Requests, banner calls and layout do nothing,
 * Init only logs, and both show methods call the success callback at once and never the fail one.
 */
using UnityEngine;

namespace com.norriria.gameworks.plugin
{
    /// <summary>
    /// 用来打桩计算，仅仅用于编辑器下
    /// </summary>
    [DisallowMultipleComponent]
    public class GameworksAdPCStub : GameworksAdTemplate
    {
        public override void Init()
        {
            Debug.LogWarning("[GameworksAdPCStub::Init] Init GameworksAdPCStub");
        }

        public override void RequestBanner()
        {
        }

        public override void RequestInterstitial()
        {
        }

        public override void RequestReward()
        {
        }

        /// <summary>
        /// Together with IsVideoAdAvaliable returning true, this means GameAdManager.ShowVideo
        /// always grants the reward when the stub is in use.
        /// </summary>
        public override void ShowRewardAd(System.Action successCallback, System.Action failCallback)
        {
            if (successCallback != null)
            {
                successCallback();
            }
        }

        public override void ShowBanner()
        {
        }

        public override void HideBanner()
        {
        }

        public override void ShowInterstitial(System.Action successCallback, System.Action failCallback)
        {
            if (successCallback != null)
            {
                successCallback();
            }

        }

        public override void SetBannerListener(IGameworksAdBannerListener adBannerListener)
        {
        }

        public override void SetBannerLayout(GameworksAdBannerGravity gravity, int width, int height)
        {
        }

        /// <summary>
        /// Always true, so callers never take their unavailable path.
        /// </summary>
        public override bool IsVideoAdAvaliable()
        {
            return true;
        }
    }
}
