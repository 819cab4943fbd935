namespace com.norriria.gameworks
{
    using UnityEngine;

    public class XPlayerPrefsAppListener : SingletonMono<XPlayerPrefsAppListener>
    {
        bool isPause;
        bool isFocus;

        void Start()
        {
            DontDestroyOnLoad(this.transform);
            XPlayerPrefs.Init();
        }

        public void Init()
        {
            XPlayerPrefs.Init();
        }

        public void HookListener()
        {
        }

        public void NormalSave()
        {
            XPlayerPrefs.Save();
        }

        void OnApplicationQuit()
        {
            XPlayerPrefs.Save();
        }

        /// <summary>
        /// Only records the state; the save happens on focus loss.
        /// </summary>
        void OnApplicationPause(bool state)
        {
            isPause = state;
        }

        void OnApplicationFocus(bool state)
        {
            isFocus = state;
            if (isFocus && isPause)
            {
            }

            // Saves only when the app is both paused and unfocused. Quitting always calls Save,
            // which still skips if nothing changed.
            if (isPause && !isFocus)
            {
                NormalSave();
            }
        }
    }
}
