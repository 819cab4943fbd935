using UnityEngine;

namespace com.norriria.gameworks
{
    public static class GameworksSystem
    {
        /// <summary>
        /// Starts the systems the rest of the framework reports to: the analytics tracker, so its
        /// session begins at launch. Safe to call again; the tracker initialises once.
        /// </summary>
        public static void InitAllSystem()
        {
            Debug.Log("[GameworksSystem] InitAllSystem");
            SingletonMono<GameworksTrackerMgr>.Instance.Init();
        }

        /// <summary>
        /// Sends PAUSE_GAME (true) or LIVE_GAME (false) on the event bus, for example while a native
        /// ad covers the game.
        /// </summary>
        public static void SetGamePauseActive(bool paused)
        {
            Singleton<GameEventMgr>.Instance.Publish(paused ? TGlobalEvents.PAUSE_GAME : TGlobalEvents.LIVE_GAME);
        }
    }
}
