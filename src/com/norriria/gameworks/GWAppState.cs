using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// Calls the bound actions each time the app gets focus back (OnApplicationFocus(true)), once
    /// Initialize has run.
    /// </summary>
    public class GWAppState : SingletonMono<GWAppState>
    {
        private bool isInit = false;

        // One action per name; binding a name again replaces its action. Called in binding order.
        private readonly List<KeyValuePair<string, Action>> focusedEvents = new List<KeyValuePair<string, Action>>();

        public void Initialize()
        {
            isInit = true;
        }

        public void BindEvent_OnGameIsFocused(Action onFocused, string eventName)
        {
            focusedEvents.RemoveAll(e => e.Key == eventName);
            focusedEvents.Add(new KeyValuePair<string, Action>(eventName, onFocused));
        }

        void OnApplicationFocus(bool focus)
        {
            if (!isInit || !focus)
            {
                return;
            }
            foreach (var e in focusedEvents.ToArray())
            {
                Debug.Log("[GWAppState] focused -> " + e.Key);
                e.Value();
            }
        }
    }
}
