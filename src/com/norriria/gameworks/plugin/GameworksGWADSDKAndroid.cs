/*
 * Ad plugin that forwards banner, interstitial and video calls to the GWADSDK singleton. GWADSDK
 * is initialised at most once per component, even though GameworksAdMgr may call Init for several
 * ad kinds on this same component. The request methods and the banner listener do no work here,
 * and video availability is always reported as true.
 */
using UnityEngine;
using System;
using com.norriria.gameworks;

namespace com.norriria.gameworks.plugin
{
    [DisallowMultipleComponent]
    public class GameworksGWADSDKAndroid : GameworksAdTemplate
    {
        private bool m_bInitialized = false;

        public override void Init()
        {
            InitAndroid();
        }

        public override void SetBannerLayout(GameworksAdBannerGravity gravity, int width, int height)
        {
            // BOTTOM is the default, so any gravity other than TOP maps to bottom; width and
            // height are not passed on.
            GWADSDK.GWADBannerGravity tgravity = GWADSDK.GWADBannerGravity.BOTTOM;
            if (gravity == GameworksAdBannerGravity.BOTTOM)
            {
                tgravity = GWADSDK.GWADBannerGravity.BOTTOM;
            }
            else if (gravity == GameworksAdBannerGravity.TOP)
            {
                tgravity = GWADSDK.GWADBannerGravity.TOP;
            }
            GWADSDK.Instance.SetBannerLayoutGravity(tgravity);

        }

        public override void SetBannerListener(IGameworksAdBannerListener adBannerListener)
        {
        }

        public override void RequestInterstitial()
        {
        }

        public override void RequestBanner()
        {
        }

        public override void RequestReward()
        {
        }

        public override void ShowBanner()
        {
            GWADSDK.Instance.ShowBannerAd();
        }

        public override void HideBanner()
        {
            GWADSDK.Instance.HideBannerAd();
        }

        public override void ShowInterstitial(System.Action successCallback, System.Action failCallback)
        {
            GWADSDK.Instance.ShowInterstitialAd(successCallback, failCallback);
        }

        public override void ShowRewardAd(System.Action successCallback, System.Action failCallback)
        {
            // Both callbacks go straight to GWADSDK, so GWADSDK decides when each one fires.
            GWADSDK.Instance.ShowVideoAd(successCallback, failCallback);
        }

        private void InitAndroid()
        {
            if (m_bInitialized)
            {
                return;
            }
            m_bInitialized = true;

            GWADSDK.Instance.Initialize();
        }

        public override bool IsVideoAdAvaliable()
        {
            return true;
        }

        /// <summary>
        /// Sets GameworksSystem's pause flag; SEND_GAME_LIVE clears it.
        /// </summary>
        public void SEND_GAME_PAUSE()
        {
            GameworksSystem.SetGamePauseActive(true);
        }

        public void SEND_GAME_LIVE()
        {
            GameworksSystem.SetGamePauseActive(false);
        }
    }//end of GameworksGWADSDKAndroid
}
