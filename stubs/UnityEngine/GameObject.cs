// Stand-in for the Unity engine: GameObject, Component, Behaviour (active state, components,
// Find of active objects by name, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool keepOnLoad;
        internal bool suspended; // a resource template or a copy being built: not in the scene, runs nothing
        Transform tr;

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool suspended)
        {
            this.name = name;
            this.suspended = suspended;
            tr = new Transform();
            tr.gameObject = this;
            components.Add(tr);
            if (!suspended) EngineHost.Register(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get { return !suspended && !destroyed && activeSelfField && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            EngineHost.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        internal Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return tr;
            // This returns null without logging anything, whereas Unity also logs an error when a
            // second such component is added.
            if (type.GetCustomAttribute<DisallowMultipleComponent>(true) != null && GetComponent(type) != null) return null;
            if (typeof(RectTransform).IsAssignableFrom(type)) return AsRect();
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            foreach (RequireComponent rc in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(rc.type) == null) AddComponent(rc.type);
            components.Add(c);
            EngineHost.Refresh(this, c);
            return c;
        }

        // Adding a RectTransform replaces the Transform, keeping its place and children, as the engine does.
        RectTransform AsRect()
        {
            if (tr is RectTransform r) return r;
            r = new RectTransform();
            r.gameObject = this;
            tr.MoveTo(r);
            components[components.IndexOf(tr)] = r;
            tr = r;
            return r;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        internal Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, false); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }
        void SendMessage(string methodName, object value, bool hasValue)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                foreach (MethodInfo m in EngineHost.Methods(c.GetType(), methodName))
                {
                    var ps = m.GetParameters();
                    if (ps.Length > 1) continue;
                    if (ps.Length == 1 && !(hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))) continue;
                    EngineHost.Run(() => m.Invoke(c, ps.Length == 0 ? null : new[] { value }));
                    found = true;
                    break;
                }
            }
            if (!found)
                Debug.LogError("SendMessage: no component on '" + name + "' has a method " + methodName + ".");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in EngineHost.Objects())
                {
                    if (root.tr.parent != null || root.name != parts[0]) continue;
                    Transform t = parts.Length > 1 ? root.tr.Find(parts[1]) : root.tr;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineHost.Objects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public virtual Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledField = true;
        internal bool awoken, enabledState, started;
        public bool enabled
        {
            get { return enabledField; }
            set { if (enabledField == value) return; enabledField = value; EngineHost.Refresh(gameObject, this); }
        }
        public bool isActiveAndEnabled { get { return enabledState; } }
    }
}
