// Stand-in for the Unity engine: UnityEngine.SceneManagement. Scenes are not written here:
// LoadScene, at the end of the frame, destroys every object not kept by DontDestroyOnLoad, makes
// the name the active scene and raises sceneLoaded; whoever hosts adds the scene's objects.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;
        public static void LoadScene(string sceneName) { EngineHost.pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene(EngineHost.sceneName); }
        internal static void RaiseLoaded(Scene scene)
        {
            var h = sceneLoaded;
            if (h != null) EngineHost.Run(() => h(scene, LoadSceneMode.Single));
        }
    }
}
