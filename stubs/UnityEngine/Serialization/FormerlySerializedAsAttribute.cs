// Stand-in for UnityEngine.Serialization.FormerlySerializedAsAttribute; the scripts only name its
// namespace.
using System;

namespace UnityEngine.Serialization
{
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
