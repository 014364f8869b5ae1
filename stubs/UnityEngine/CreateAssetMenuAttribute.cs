// Stand-in for UnityEngine.CreateAssetMenuAttribute: an editor hint.
using System;

namespace UnityEngine
{
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
