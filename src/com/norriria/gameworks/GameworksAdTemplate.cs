/*
 * Abstract base that every ad plugin derives from, so GameworksAdMgr can hand out one type for
 * banner, interstitial and rewarded ads while the concrete component does the work. Besides the
 * abstract ad calls, it keeps two availability flags that start true and change only through their
 * setters.
 */
using com.norriria.gameworks;
using UnityEngine;


namespace com.norriria.gameworks
{
    /// <summary>
    /// 广告基础功能抽象父类
    /// </summary>
    public abstract class GameworksAdTemplate : MonoBehaviour, IGameworksAdTemplate
    {
        /// <summary>
        /// Read through CouldShowBanner and CouldShowInterstitial; nothing in this class checks
        /// them before showing.
        /// </summary>
        private bool couldShowBanner = true;
        private bool couldShowInterstitial = true;

        public void SetBannerAvaliable(bool couldShow)
        {
            couldShowBanner = couldShow;
        }

        public void SetInterstitialAvaliable(bool couldShow)
        {
            couldShowInterstitial = couldShow;
        }

        public bool CouldShowBanner
        {
            get
            {
                return couldShowBanner;
            }
        }

        public bool CouldShowInterstitial
        {
            get
            {
                return couldShowInterstitial;
            }
        }

        public abstract void Init();

        public abstract void SetBannerListener(IGameworksAdBannerListener adBannerListener);

        public abstract void SetBannerLayout(GameworksAdBannerGravity gravity, int width, int height);

        public abstract void RequestBanner();

        public abstract void RequestInterstitial();

        public abstract void RequestReward();

        public abstract bool IsVideoAdAvaliable();

        /// <summary>
        /// GameAdManager grants the reward only from successCallback and treats failCallback as a
        /// failed show.
        /// </summary>
        public abstract void ShowRewardAd(System.Action successCallback, System.Action failCallback);

        public abstract void ShowBanner();

        public abstract void HideBanner();

        public abstract void ShowInterstitial(System.Action successCallback, System.Action failCallback);
    }
}
