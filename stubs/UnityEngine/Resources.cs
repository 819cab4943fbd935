// Stand-in for the Unity engine: Resources. Prefabs, sprites and sounds are engine assets that are
// not here: a prefab path gives a blank placeholder GameObject named after the path's last part
// (or what a host gave it with EngineHost.Prefab); sprites and clips give none. A ScriptableObject
// is filled from Resources/<path>.json if it ships.
using System;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Load<GameObject>(path); }

        public static T Load<T>(string path) where T : Object
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            if (EngineHost.prefabs.TryGetValue(path, out GameObject given) && given is T) return (T)(Object)given;
            if (given != null && typeof(Component).IsAssignableFrom(typeof(T))) return (T)(Object)given.GetComponent(typeof(T));
            if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object)) return (T)(Object)new GameObject(last, true);
            if (typeof(Component).IsAssignableFrom(typeof(T)))
                return (T)(Object)new GameObject(last, true).AddComponent(typeof(T));
            if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
            {
                var so = (T)(Object)ScriptableObject.CreateInstance(typeof(T));
                so.name = last;
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (File.Exists(file)) JsonConvert.PopulateObject(File.ReadAllText(file), so);
                return so;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
    }
}
