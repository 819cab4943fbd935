using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// Which provider serves each Android ad format, loaded from Resources as "GWAdConfigData".
    /// Only GWADSDK selects the real SDK; NONE (the default) leaves the format on the stub.
    /// </summary>
    public class ScriptableGWADConfig : ScriptableObject
    {
        public enum E_AndroidAdPlatform
        {
            NONE,
            GWADSDK,
        }

        public E_AndroidAdPlatform AndroidBannerPlatform;
        public E_AndroidAdPlatform AndroidInstPlatform;
        public E_AndroidAdPlatform AndroidVideoPlatform;

        /// <summary>
        /// Called once after the asset is loaded: the settings are already in the fields (the
        /// engine fills them from the asset's JSON); this reports the configuration taking effect.
        /// </summary>
        public void LoadConfigureJson()
        {
            Debug.LogFormat("[ScriptableGWADConfig] banner:{0} inst:{1} video:{2}",
                AndroidBannerPlatform, AndroidInstPlatform, AndroidVideoPlatform);
        }
    }
}
