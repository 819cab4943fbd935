using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// Component singleton. The first read of Instance creates a GameObject named after T, kept
    /// across scene loads, holding the only T. A destroyed instance compares equal to null, so the
    /// next read creates a new one.
    /// </summary>
    public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    s_instance = go.AddComponent<T>();
                }
                return s_instance;
            }
        }
    }

    /// <summary>
    /// Plain-object singleton, created on first use.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new T();
                }
                return s_instance;
            }
        }
    }
}
