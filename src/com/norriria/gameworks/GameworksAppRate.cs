using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// Sends the player to the game's store page to rate it.
    /// </summary>
    public static class GameworksAppRate
    {
        private static string rateUrl;

        /// <summary>
        /// On Android the store app's page for BUNDLE_ID; elsewhere the game's page.
        /// </summary>
        public static void Init()
        {
            rateUrl = Application.platform == RuntimePlatform.Android
                ? "market://details?id=" + GameConsts.BUNDLE_ID
                : GameConsts.GAME_INFO_URL;
        }

        public static void ShowRateApp()
        {
            Debug.Log("[GameworksAppRate] ShowRateApp");
            Application.OpenURL(rateUrl);
        }
    }
}
