// Stand-in for UnityEngine.HeaderAttribute: an editor hint.
using System;

namespace UnityEngine
{
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
