// Stand-in for UnityEngine.BoxCollider.
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Unity's BoxCollider also has a center offset; this one has none.
        /// </summary>
        internal override Vector3 LocalSize() => size;
    }
}
