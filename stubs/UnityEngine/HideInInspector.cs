// Stand-in for UnityEngine.HideInInspector: an editor hint.
using System;

namespace UnityEngine
{
    public sealed class HideInInspector : Attribute
    {
    }
}
