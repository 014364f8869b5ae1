// Stand-in for VolumetricLineBehavior of the VolumetricLines package, an outside line renderer:
// holds the line's width and ends and draws nothing.
using UnityEngine;

namespace VolumetricLines
{
    public class VolumetricLineBehavior : MonoBehaviour
    {
        public float LineWidth { get; set; }
        public Vector3 StartPos { get; set; }
        public Vector3 EndPos { get; set; }
    }
}
