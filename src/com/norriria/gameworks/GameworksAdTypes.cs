namespace com.norriria.gameworks
{
    /// <summary>
    /// What an ad provider plugin does (implemented through GameworksAdTemplate).
    /// </summary>
    public interface IGameworksAdTemplate
    {
        void Init();
        void SetBannerListener(IGameworksAdBannerListener adBannerListener);
        void SetBannerLayout(GameworksAdBannerGravity gravity, int width, int height);
        void RequestBanner();
        void RequestInterstitial();
        void RequestReward();
        bool IsVideoAdAvaliable();
        void ShowRewardAd(System.Action successCallback, System.Action failCallback);
        void ShowBanner();
        void HideBanner();
        void ShowInterstitial(System.Action successCallback, System.Action failCallback);
    }

    /// <summary>
    /// Receiver of a plugin's banner events (no plugin sends any yet).
    /// </summary>
    public interface IGameworksAdBannerListener
    {
    }

    public enum GameworksAdBannerGravity
    {
        BOTTOM,
        TOP,
    }

    public enum ADAnalyticsType
    {
        BANNER,//Banner
        INST,//插屏
        VIDEO//视频
    }
}
