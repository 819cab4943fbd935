/*
 * Lazily finds or adds a GameworksTrackerTD component on this object, initializes it once, and
 * forwards channel ID lookups to it.
 */
using com.norriria.gameworks.plugin;
using UnityEngine;

namespace com.norriria.gameworks
{
    
    
    public class GameworksTrackerMgr : SingletonMono<GameworksTrackerMgr>
    {
        GameworksTrackerTemplate template;

        bool isInit;

        public void Init()
        {
            if (isInit)
            {
                return;
            }
            // The flag is set before GetPlugin runs because GetPlugin calls Init again; the nested
            // call then returns at once instead of recursing.
            isInit = true;
            this.gameObject.name = "GameworksTrackerMgr";
            if (template == null)
            {
                template = GetPlugin();
                template.Init();
            }
        }

        public GameworksTrackerTemplate GetPlugin()
        {
            Init();
            // An existing component is reused, so repeated calls return the same plugin.
            template = this.gameObject.GetComponent<com.norriria.gameworks.plugin.GameworksTrackerTD>();

            if (template == null)
            {
                template = this.gameObject.AddComponent<com.norriria.gameworks.plugin.GameworksTrackerTD>();
            }

            return template;
        }

        public string GetChannelID()
        {
            return GetPlugin().GetChannelID();
        }
    }
        
}
