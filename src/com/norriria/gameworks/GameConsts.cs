using System.IO;
using UnityEngine;

namespace com.norriria.gameworks
{
    public static class GameConsts
    {
        /// <summary>
        /// The app's package name, sent to the ad server and used for the store page.
        /// </summary>
        public const string BUNDLE_ID = "com.example.snowfieldescape";

        /// <summary>
        /// The game's page, shared with screenshots (the same portal as URL.GetStoreURL).
        /// </summary>
        public const string GAME_INFO_URL = "https://www.games-portal.example/";

        /// <summary>
        /// True only on a jailbroken iOS device (one holding the usual jailbreak app folder). Android
        /// has no jailbreak, so it is always false there.
        /// </summary>
        public static bool CheckJailBroken()
        {
            bool broken = Application.platform == RuntimePlatform.IPhonePlayer && Directory.Exists("/Applications/Cydia.app");
            Debug.Log("[GameConsts] CheckJailBroken: " + broken);
            return broken;
        }
    }
}
