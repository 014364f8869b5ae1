// Stand-in for UnityEngine.Sprite: a named asset with no content.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
