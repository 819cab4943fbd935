/*
 * Chooses and holds the ad plugin for each ad kind (banner, interstitial, rewarded video) as a
 * component on this singleton's GameObject. In the editor every kind gets GameworksAdPCStub.
 * Elsewhere a config asset, loaded once from Resources, decides per kind between
 * GameworksGWADSDKAndroid and the stub, and a missing asset also falls back to the stub.
 * GetAdComponent reuses an existing component of the same type, so kinds that pick the same plugin
 * share one instance. Init resolves and initialises all three once, while the Get*Plugin methods
 * re-resolve on every call and overwrite the matching field.
 */
using com.norriria.gameworks.plugin;
using com.norriria.gameworks.webview;
using UnityEngine;

namespace com.norriria.gameworks
{
    public class GameworksAdMgr : SingletonMono<GameworksAdMgr>
    {
        private GameworksAdTemplate bannerAdTemplate;
        private GameworksAdTemplate instAdTemplate;
        private GameworksAdTemplate rewardAdTemplate;

        private bool isInit = false;

        /// <summary>
        /// Static, so the loaded config is shared across instances; it is filled on the first
        /// successful GetConfig call.
        /// </summary>
        private static ScriptableGWADConfig mScriptableGWADConfig = null;

        public static ScriptableGWADConfig GetConfig()
        {
            if(mScriptableGWADConfig == null)
            {
                // If the asset is not found, the field stays null and the next call tries the load
                // again; LoadConfigureJson runs only after a successful load.
                mScriptableGWADConfig = Resources.Load<ScriptableGWADConfig>("GWAdConfigData");
                if(mScriptableGWADConfig != null)
                {
                    mScriptableGWADConfig.LoadConfigureJson();
                }
            }
            return mScriptableGWADConfig;
        }

        public void Init()
        {
            if(this.isInit)
            {
                return;
            }
            // Set before the plugins are created, so a second Init returns at once.
            this.isInit = true;
            this.gameObject.name = "GameworksAdMgr";

            // Both branches call Init; the null branch first resolves the plugin. When two kinds
            // share one component, that component's Init runs more than once:
            // GameworksGWADSDKAndroid guards against the repeat, and the stub logs each time.
            if(bannerAdTemplate == null)
            {
                this.bannerAdTemplate = GetBannerPlugin();
                this.bannerAdTemplate.Init();
            }
            else
            {
                this.bannerAdTemplate.Init();
            }
            
            if(this.instAdTemplate == null)
            {
                this.instAdTemplate = GetInstPlugin();
                this.instAdTemplate.Init();
            }
            else
            {
                this.instAdTemplate.Init();
            }

            if(this.rewardAdTemplate == null)
            {
                this.rewardAdTemplate = GetRewardPlugin();
                this.rewardAdTemplate.Init();
            }
            else
            {
                this.rewardAdTemplate.Init();
            }


            Debug.Log("[GameworksAdMgr]ENABLE_AD_TEST is disabled, if you wanner show ad TEST,add ENABLE_AD_TEST to Unity build options");
            Debug.Log("[GameworksAdMgr]ENABLE_AD_LOG is disabled, if you wanner show ad log,add ENABLE_AD_LOG to Unity build options");
        }

        /// <summary>
        /// Returns the existing component of type T on go or adds one, so each plugin type exists
        /// at most once on the object.
        /// </summary>
        private static T GetAdComponent<T>(GameObject go) where T:Component
        {
            T cp = go.GetComponent<T>();
            if(cp == null)
            {
                cp  = go.AddComponent<T>();
            }
            return cp;
        }


        /// <summary>
        /// In the editor the config asset is not read at all.
        /// </summary>
        public GameworksAdTemplate GetBannerPlugin()
        {
            // 编辑器下打桩实现
            if(Application.isEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                this.bannerAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
                return this.bannerAdTemplate;
            }

            mScriptableGWADConfig = GetConfig();

            if (null != mScriptableGWADConfig)
            {
                // Only the GWADSDK choice uses the Android plugin; any other configured platform
                // falls back to the stub.
                if (mScriptableGWADConfig.AndroidBannerPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    this.bannerAdTemplate = GetAdComponent<GameworksGWADSDKAndroid>(this.gameObject);
                }
                else
                {
                    this.bannerAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
                }
            }
            else
            {
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                this.bannerAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
            }

            return this.bannerAdTemplate;
        }

        /// <summary>
        /// Same selection as GetBannerPlugin, keyed on AndroidInstPlatform.
        /// </summary>
        public GameworksAdTemplate GetInstPlugin()
        {
            if(Application.isEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                this.instAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
                return this.instAdTemplate;
            }


            mScriptableGWADConfig = GetConfig();

            if (null != mScriptableGWADConfig)
            {
                if (mScriptableGWADConfig.AndroidInstPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    this.instAdTemplate = GetAdComponent<GameworksGWADSDKAndroid>(this.gameObject);
                }
                else
                {
                    this.instAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
                }
            }
            else
            {
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                this.instAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
            }

            return this.instAdTemplate;
        }

        /// <summary>
        /// Same selection as GetBannerPlugin, keyed on AndroidVideoPlatform.
        /// </summary>
        public GameworksAdTemplate GetRewardPlugin()
        {
            if(Application.isEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                this.rewardAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
                return this.rewardAdTemplate;
            }

            mScriptableGWADConfig = GetConfig();

            if (null != mScriptableGWADConfig)
            {
                if (mScriptableGWADConfig.AndroidVideoPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    this.rewardAdTemplate = GetAdComponent<GameworksGWADSDKAndroid>(this.gameObject);
                }
                else
                {
                    this.rewardAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
                }
            }
            else
            {
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                this.rewardAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
            }

            return this.rewardAdTemplate;
        }

        private static bool IsModernModels()
        {
            return false;
        }
    }
}
