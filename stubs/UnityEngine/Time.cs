// Stand-in for UnityEngine.Time: frame time scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }

        public static float timeSinceLevelLoad { get; internal set; }

        internal static float scaledTime;
    }
}
