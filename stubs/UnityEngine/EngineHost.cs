// Stand-in for the Unity engine: the frame loop the host drives (the one class the real engine
// lacks), the scene's object list, the life-cycle calls by reflection, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string pendingScene;
        internal static string sceneName = "";
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

        public static bool QuitRequested { get; private set; }

        /// <summary>
        /// Runs one frame in a fixed order, but there is no FixedUpdate or LateUpdate here, though
        /// Unity also calls both.
        /// </summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            foreach (MonoBehaviour b in Behaviours())
                if (b.enabledState && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours())
                if (b.enabledState && b.started) Call(b, "Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && !co.endOfFrame && Ready(co)) Step(co);
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.at > Time.time) continue;
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method);
            }
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.endOfFrame) { co.endOfFrame = false; Step(co); }
            coroutines.RemoveAll(c => c.done);
            Object[] doomed = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object o in doomed) DestroyNow(o);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject go in Objects())
                    if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
                sceneName = scene;
            }
        }

        public static void RunFrames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        public static void RunSeconds(float seconds)
        {
            float end = Time.unscaledTime + seconds - 1e-4f;
            while (Time.unscaledTime < end) Frame(1f / 60f);
        }

        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// Gives the prefab at a Resources path what the engine asset holds (a test builds it for
        /// prefabs whose components the code needs): go, built inactive, becomes its template.
        /// </summary>
        public static void Prefab(string path, GameObject go)
        {
            Suspend(go);
            go.activeSelfField = true;
            prefabs[path] = go;
        }

        static void Suspend(GameObject go)
        {
            go.suspended = true;
            objects.Remove(go);
            foreach (Transform t in go.transform.children) Suspend(t.gameObject);
        }

        public static void Pause(bool paused) { foreach (MonoBehaviour b in Behaviours()) if (b.awoken) Call(b, "OnApplicationPause", paused); }
        public static void Focus(bool focused) { foreach (MonoBehaviour b in Behaviours()) if (b.awoken) Call(b, "OnApplicationFocus", focused); }
        public static void Quit()
        {
            QuitRequested = true;
            foreach (MonoBehaviour b in Behaviours()) if (b.awoken) Call(b, "OnApplicationQuit");
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            prefabs.Clear();
            pendingScene = null;
            sceneName = "";
            QuitRequested = false;
            Time.Reset();
            PlayerPrefs.Reload();
        }

        internal static List<GameObject> Objects() { return objects.Where(o => !o.destroyed).ToList(); }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b && !b.destroyed) list.Add(b);
            return list;
        }

        internal static void Register(GameObject go)
        {
            if (!objects.Contains(go)) objects.Add(go);
            foreach (Transform c in go.transform.children) Register(c.gameObject);
        }

        // Brings the life-cycle state of go's hierarchy (or of one component) in line with what is
        // active: Awake the first time an object is active, OnEnable/OnDisable on each change.
        internal static void Refresh(GameObject go, Component only = null)
        {
            if (go.suspended || go.destroyed) return;
            foreach (Component c in only != null ? new List<Component> { only } : go.components.ToList())
            {
                if (!(c is Behaviour b) || b.destroyed) continue;
                bool active = go.activeInHierarchy;
                if (active && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
                bool on = go.activeInHierarchy && b.enabled && !b.destroyed;
                if (on && !b.enabledState) { b.enabledState = true; Call(b, "OnEnable"); }
                else if (!on && b.enabledState) { b.enabledState = false; Call(b, "OnDisable"); }
                if (!go.activeInHierarchy) StopAll(b);
            }
            if (only == null)
                foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
        }

        static void StopAll(Behaviour b)
        {
            foreach (Coroutine co in coroutines) if (co.owner == b) co.done = true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.transform.SetParentRaw(null);
                go.destroyed = go.transform.destroyed = true;
                objects.Remove(go);
                return;
            }
            if (obj is Transform) { Debug.LogError("Destroy on the Transform of '" + obj.name + "' does nothing: a Transform goes only with its object."); return; }
            if (obj is Component comp)
            {
                if (comp is Behaviour b)
                {
                    if (b.enabledState) { b.enabledState = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                    StopAll(b);
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        internal static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
            return methodCache[key] = list.ToArray();
        }

        // calls a message method (Awake, Start, Update, ...) the way the engine does: private
        // methods included, an IEnumerator result started as a coroutine, exceptions logged.
        internal static void Call(object target, string name, params object[] args)
        {
            foreach (MethodInfo m in Methods(target.GetType(), name))
            {
                if (m.GetParameters().Length != args.Length) continue;
                Run(() =>
                {
                    object r = m.Invoke(target, args.Length == 0 ? null : args);
                    if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
                });
                return;
            }
        }

        internal static void Run(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static bool Ready(Coroutine co)
        {
            if (co.waitFor != null) return co.waitFor.done;
            return Time.frameCount >= co.waitFrame && (co.waitTime < 0 || Time.time >= co.waitTime);
        }

        internal static void Step(Coroutine co)
        {
            co.waitFor = null; co.waitTime = -1f;
            while (!co.done)
            {
                if (!co.owner) { co.done = true; return; }
                IEnumerator top = co.stack.Peek();
                bool moved = false, failed = true;
                Run(() => { moved = top.MoveNext(); failed = false; });
                if (failed) { co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) co.waitTime = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame) co.endOfFrame = true;
                else if (y is Coroutine c) co.waitFor = c;
                return;
            }
        }
    }
}
