// Stand-in for the Unity engine: Time, advanced by EngineHost.Frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        internal static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            // No maximumDeltaTime cap here, unlike Unity, which clamps long frames.
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
        }

        internal static void Reset()
        {
            frameCount = 0; deltaTime = 0; time = 0; unscaledTime = 0; timeScale = 1f;
        }
    }
}
