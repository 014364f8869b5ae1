// Stand-in for UnityEngine.AudioClip: a named asset with no content.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
