// Stand-in for the Unity engine: Application (Android device; paths from settings), Screen, Debug.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese, English, Japanese, ChineseSimplified, ChineseTraditional }
    public enum ScreenOrientation { Portrait }

    public static class Application
    {
        /// <summary>
        /// Always Android, whatever machine runs it; Unity reports the platform the player actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }

        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static string streamingAssetsPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_STREAMING_ASSETS_PATH");
                return string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "StreamingAssets") : p;
            }
        }

        // the device's network state and language: GAME_OFFLINE=1 and GAME_LANGUAGE (a SystemLanguage name) set them
        public static NetworkReachability internetReachability
        {
            get { return Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English; }
        }

        /// <summary>
        /// Only logs the link; Unity opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void Quit() { EngineHost.Quit(); }
    }

    public static class Screen
    {
        // the device's screen: GAME_SCREEN_SIZE ("1080x1920" by default)
        public static int width { get { return Size(0); } }
        public static int height { get { return Size(1); } }
        static int Size(int i)
        {
            string[] s = (Environment.GetEnvironmentVariable("GAME_SCREEN_SIZE") ?? "1080x1920").Split('x');
            return int.Parse(s[i]);
        }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        internal static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }
}
