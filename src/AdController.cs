using UnityEngine;
using com.norriria.gameworks;

/// <summary>
/// The game's ad calls, passed on to the ad facade GameAdManager (bottom banner, interstitial,
/// rewarded video). Initializer puts it on a lasting object. Banner kinds that no ad provider in
/// this build serves (rectangle, company banner) do nothing.
/// </summary>
public class AdController : MonoBehaviour
{
    /// <summary>
    /// Set when a rewarded video has been watched to the end; the screen that asked for it polls
    /// it and clears it.
    /// </summary>
    public static bool watchMovie = false;

    /// <summary>
    /// Each time the app goes to the background counts as a pause; GameManager shows an
    /// interstitial on return once three are counted (screens reached through an ad, and a banner
    /// click, take theirs back off).
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            UserData.SetInt("PausedCount", UserData.GetInt("PausedCount") + 1);
            UserData.SetFlag("pause", true);
        }
    }

    public static void ShowInterstitial()
    {
        SingletonMono<GameAdManager>.Instance.ShowInterstitial();
    }

    public static void ShowBottomBanner()
    {
        SingletonMono<GameAdManager>.Instance.ShowBanner();
    }

    public static void HideBottomBanner()
    {
        SingletonMono<GameAdManager>.Instance.RemoveBanner();
    }

    /// <summary>
    /// The bottom banner is the only banner served here, so this hides it as HideBottomBanner does.
    /// </summary>
    public static void HideAdXBottomBanner()
    {
        HideBottomBanner();
    }

    // No provider serves a company (house) banner here; the house-ad panel is shown once at launch
    // by WelletecRec. These do nothing.
    public static void ShowCompanyBanner()
    {
    }

    public static void HideCompanyBanner()
    {
    }

    // No provider serves a rectangle banner here (the banner plugins have the bottom banner
    // only). These do nothing.
    public static void ShowRectangleBanner()
    {
    }

    public static void HideRectangleBanner()
    {
    }

    /// <summary>
    /// Plays a rewarded video; watchMovie is set only when the video reports success.
    /// </summary>
    public static void ShowMovieAd()
    {
        SingletonMono<GameAdManager>.Instance.ShowVideo(() => {
            watchMovie = true;
        }, () => {
            Debug.Log("AdController: video ad not watched");
        });
    }
}
