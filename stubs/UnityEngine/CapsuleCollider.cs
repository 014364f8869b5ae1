// Stand-in for UnityEngine.CapsuleCollider, upright along y; its bounds are the box around it.
using System;

namespace UnityEngine
{
    public sealed class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        internal override Vector3 LocalSize() => new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius);
    }
}
