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
        /// Saves when the pause comes after the focus loss (as on Android); otherwise focus loss saves.
        /// </summary>
        void OnApplicationPause(bool state)
        {
            isPause = state;
            if (isPause && !isFocus)
            {
                NormalSave();
            }
        }

        void OnApplicationFocus(bool state)
        {
            isFocus = state;
            if (isFocus && isPause)
            {
            }

            // Saves when the app is both paused and unfocused. Quitting always calls Save,
            // which still skips if nothing changed.
            if (isPause && !isFocus)
            {
                NormalSave();
            }
        }
    }
}
