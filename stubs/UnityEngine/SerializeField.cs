// Stand-in for UnityEngine.SerializeField: marks a field that a scene stores.
using System;

namespace UnityEngine
{
    public sealed class SerializeField : Attribute
    {
    }
}
