// Stand-in for the Unity engine: UnityEngine.SceneManagement. Scenes are not written here:
// LoadScene, at the end of the frame, destroys every object not kept by DontDestroyOnLoad and makes
// the name the active scene; whoever hosts adds the scene's objects.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineHost.pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene(EngineHost.sceneName); }
    }
}
