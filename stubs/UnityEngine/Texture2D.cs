// Stand-in for UnityEngine.Texture2D: a named asset with no content.
namespace UnityEngine
{
    public sealed class Texture2D : Object
    {
    }
}
