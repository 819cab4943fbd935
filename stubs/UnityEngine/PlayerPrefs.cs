// Stand-in for the Unity engine: PlayerPrefs, a key/value store kept in a JSON file under
// Application.persistentDataPath (written on each change and on Save).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> store;
        static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, object> Store
        {
            get
            {
                if (store == null)
                    store = System.IO.File.Exists(File)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(System.IO.File.ReadAllText(File)) ?? new Dictionary<string, object>()
                        : new Dictionary<string, object>();
                return store;
            }
        }

        internal static void Reload() { store = null; }

        static void Set(string key, object value) { Store[key] = value; Save(); }
        static object Get(string key) { return Store.TryGetValue(key, out object v) ? v : null; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { object v = Get(key); return v is long || v is int ? System.Convert.ToInt32(v) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Get(key) as string ?? defaultValue; }
        public static void DeleteAll() { Store.Clear(); Save(); }
        public static void Save() { System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(Store)); }
    }
}
