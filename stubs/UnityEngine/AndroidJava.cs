// Stand-in for the Unity engine's Android bridge (AndroidJavaObject, AndroidJavaClass) and for the
// device side behind it: plain stand-ins of the Java classes the game names. The payment bridge is
// a store with no payment (a purchase fails, a restore finds nothing bought, the price table is
// empty, login fails); its answers reach the game by name on the next frame, as the native side's
// UnitySendMessage does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly Type javaClass;
        readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaClass = AndroidJavaClasses.Find(className);
            instance = Activator.CreateInstance(javaClass, args);
        }

        internal AndroidJavaObject(Type javaClass, object instance)
        {
            this.javaClass = javaClass;
            this.instance = instance;
        }

        public void Call(string methodName, params object[] args) { Invoke(instance, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Answer<T>(Invoke(instance, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(Invoke(null, methodName, args)); }

        public T GetStatic<T>(string fieldName)
        {
            FieldInfo f = javaClass.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (f == null) throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
            return Answer<T>(f.GetValue(null));
        }

        /// <summary>
        /// Does nothing; Unity's Dispose releases the Java reference the object holds.
        /// </summary>
        public void Dispose() { }

        object Invoke(object target, string methodName, object[] args)
        {
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            foreach (MethodInfo m in javaClass.GetMethods(flags))
            {
                // Takes the first public method whose name and argument count match, without
                // looking at argument types; Unity's bridge picks the Java method by a signature
                // built from the argument types.
                if (m.Name != methodName || m.GetParameters().Length != args.Length) continue;
                try { return m.Invoke(target, args); }
                catch (TargetInvocationException e) { throw e.InnerException; }
            }
            // This error, like the missing-field and missing-class ones, comes as a plain
            // Exception, where Unity throws an AndroidJavaException.
            throw new Exception("java.lang.NoSuchMethodError: " + javaClass.Name + "." + methodName);
        }

        static T Answer<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return result == null ? default(T) : (T)(object)new AndroidJavaObject(result.GetType(), result);
            return (T)result;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(AndroidJavaClasses.Find(className), null) { }
    }

    /// <summary>The Java classes the game names, by their Java name.</summary>
    static class AndroidJavaClasses
    {
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>
        {
            { "com.norriria.unitybridge.UnityBridge", typeof(UnityBridge) },
            { "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) },
            { "com.norriria.gameworks_payment_java.Elysium", typeof(Elysium) },
        };

        internal static Type Find(string className)
        {
            Type t;
            if (!classes.TryGetValue(className, out t)) throw new Exception("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        /// <summary>The payment bridge: a store with no payment.</summary>
        internal sealed class UnityBridge
        {
            const string Receiver = "GameworkPaymentAndroidMgr";
            static readonly UnityBridge instance = new UnityBridge();

            public static UnityBridge GetInstance() { return instance; }

            public void InitPlugin() { }
            public void SetEnvironment() { }
            public void SaveInventory() { }
            public void EnablePaymentSandbox(bool enabled) { }

            public bool GetNetworkAndIMEI()
            {
                return Application.internetReachability != NetworkReachability.NotReachable;
            }

            /// <summary>The order is "productId,name,desc,consumable,"; the answer "productId,resultCode,orderId".</summary>
            public void PurchaseItem(string order)
            {
                string productId = order.Split(',')[0];
                AndroidMessageLoop.Send(Receiver, "OnPurchaseFailedCallback", productId + ",4000,");
            }

            public void RestorePurchase() { AndroidMessageLoop.Send(Receiver, "OnRestoreCallback", "{}"); }
            public void GetPriceTable() { AndroidMessageLoop.Send(Receiver, "OnPriceGetCallback", "{}"); }
            public void Login() { AndroidMessageLoop.Send(Receiver, "OnLoginFailed", "no account"); }

            public void ShowAlartDialog(string title, string desc) { Debug.Log("[UnityBridge] alert: " + title + ": " + desc); }

            public string ReadTextFileFromAssets(string fileName)
            {
                string path = Path.Combine(Application.streamingAssetsPath, fileName);
                return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
            }
        }

        internal sealed class UnityPlayer
        {
            public static readonly Activity currentActivity = new Activity();
        }

        internal sealed class Activity
        {
            public JavaFile getFilesDir()
            {
                string dir = Application.persistentDataPath;
                Directory.CreateDirectory(dir);
                return new JavaFile(dir);
            }
        }

        internal sealed class JavaFile
        {
            readonly string path;
            public JavaFile(string path) { this.path = path; }
            public string getCanonicalPath() { return Path.GetFullPath(path); }
        }

        /// <summary>Opens a house-ad link in the browser.</summary>
        internal sealed class Elysium
        {
            public static void OpenHpLink(string url) { Application.OpenURL(url); }
        }
    }

    /// <summary>
    /// What the native side sends to the game runs on the main loop on a later frame, in the order
    /// sent, from a hidden lasting object (made again if it was destroyed).
    /// </summary>
    internal sealed class AndroidMessageLoop : MonoBehaviour
    {
        static AndroidMessageLoop loop;
        List<Action> pending = new List<Action>();

        internal static void Post(Action action)
        {
            if (loop == null)
            {
                var go = new GameObject("AndroidMessageLoop");
                DontDestroyOnLoad(go);
                loop = go.AddComponent<AndroidMessageLoop>();
            }
            loop.pending.Add(action);
        }

        /// <summary>As UnitySendMessage(objectName, methodName, message).</summary>
        internal static void Send(string objectName, string methodName, string message)
        {
            Post(() => Deliver(objectName, methodName, message));
        }

        internal static void Deliver(string objectName, string methodName, string message)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null) Debug.LogWarning("UnitySendMessage: object " + objectName + " not found");
            else go.SendMessage(methodName, message);
        }

        void Update()
        {
            List<Action> now = pending;
            pending = new List<Action>();
            foreach (Action a in now) a();
        }
    }
}
