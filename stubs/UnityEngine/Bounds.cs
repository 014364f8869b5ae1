// Stand-in for UnityEngine.Bounds: an axis-aligned box.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min => center - size / 2;

        public Vector3 max => center + size / 2;

        /// <summary>
        /// Boxes that only touch do not intersect.
        /// </summary>
        public bool Intersects(Bounds other) =>
            min.x < other.max.x && other.min.x < max.x &&
            min.y < other.max.y && other.min.y < max.y &&
            min.z < other.max.z && other.min.z < max.z;
    }
}
