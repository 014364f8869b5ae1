// Stand-in for UnityEngine.Input: the axes that the host sets.
namespace UnityEngine
{
    public static class Input
    {
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out var value) ? value : 0f;
    }
}
