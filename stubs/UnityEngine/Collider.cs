// Stand-in for UnityEngine.Collider: world-space bounds of a local box.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;

        /// <summary>
        /// Computed even for a disabled collider, where Unity returns empty bounds.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var half = LocalSize() / 2;
                var corners = new[] { -1, 1 }.SelectMany(i => new[] { -1, 1 }.SelectMany(j => new[] { -1, 1 }
                    .Select(k => transform.TransformPoint(new Vector3(i * half.x, j * half.y, k * half.z))))).ToList();
                var min = new Vector3(corners.Min(c => c.x), corners.Min(c => c.y), corners.Min(c => c.z));
                var max = new Vector3(corners.Max(c => c.x), corners.Max(c => c.y), corners.Max(c => c.z));
                return new Bounds((min + max) / 2, max - min);
            }
        }

        internal abstract Vector3 LocalSize();
    }
}
