// Stand-in for UnityEngine.Random.
namespace UnityEngine
{
    public static class Random
    {
        internal static System.Random generator = new System.Random(0);

        /// <summary>
        /// The maximum is exclusive.
        /// </summary>
        public static int Range(int min, int max) => generator.Next(min, max);
    }
}
