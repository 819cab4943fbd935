// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent and UnityAction).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// No persistent calls set in the Inspector, unlike Unity's UnityEvent.
        /// </summary>
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}
