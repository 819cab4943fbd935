/*
 * Freezes and restores a set of Unity audio sources in response to global pause and resume events.
 * On Awake the component subscribes its two handlers on the audio event layer of the GameEventMgr
 * singleton, and on OnDestroy it unsubscribes them. The pause handler sets each non-null source's
 * pitch to 0, and the resume handler sets it to 1.
 */
using UnityEngine;

namespace com.norriria.gameworks
{
    public class SoundPauseComponents : MonoBehaviour, IGameEventReceiver
    {
        /// <summary>
        /// Set from outside this class; a null array or null entries are skipped by both loops.
        /// </summary>
        public AudioSource[] CAudiosources;

        public SoundPauseComponents() { }

        private void Awake()
        {
            RegisterEvents();
        }

        private void OnDestroy()
        {
            UnRegisterEvents();
        }

        /// <summary>
        /// Pitch 0 holds the sources in place without calling Pause or Stop on them.
        /// </summary>
        public void PauseSound()
        {
            if (CAudiosources == null)
            {
                return;
            }
            for(int c =0;c<CAudiosources.Length;c++)
            {
                if (CAudiosources[c] != null)
                    CAudiosources[c].pitch = 0;
            }
        }

        /// <summary>
        /// Pitch goes to exactly 1, not back to whatever pitch a source had before pausing.
        /// </summary>
        public void RevertSound()
        {
            if (CAudiosources == null)
            {
                return;
            }
            for (int c = 0; c < CAudiosources.Length; c++)
            {
                if (CAudiosources[c] != null)
                    CAudiosources[c].pitch = 1;
            }
        }

        public void SEND_GAME_PAUSE(int key, params object[] paramList)
        {
            UnityEngine.Debug.LogWarning("SoundPauseEvents::SEND_GAME_PAUSE");
            PauseSound();
        }
        public void SEND_GAME_LIVE(int key, params object[] paramList)
        {
            UnityEngine.Debug.LogWarning("SoundPauseEvents::SEND_GAME_LIVE");
            RevertSound();
        }

        public void RegisterEvents()
        {
            // UnRegisterEvents passes the same event, handler and layer so that each subscription
            // here can be removed.
            Singleton<GameEventMgr>.Instance.Subscribe(TGlobalEvents.PAUSE_GAME, SEND_GAME_PAUSE, TEventLayer.LayerEnum.AUDIO_EVT);
            Singleton<GameEventMgr>.Instance.Subscribe(TGlobalEvents.LIVE_GAME, SEND_GAME_LIVE, TEventLayer.LayerEnum.AUDIO_EVT);
        }

        public void UnRegisterEvents()
        {
            Singleton<GameEventMgr>.Instance.Unsubscribe(TGlobalEvents.PAUSE_GAME, SEND_GAME_PAUSE, TEventLayer.LayerEnum.AUDIO_EVT);
            Singleton<GameEventMgr>.Instance.Unsubscribe(TGlobalEvents.LIVE_GAME, SEND_GAME_LIVE, TEventLayer.LayerEnum.AUDIO_EVT);
        }
    }
}
