// Stand-in for UnityEngine.VFX.VisualEffect: a renderer's effect that draws nothing.
namespace UnityEngine.VFX
{
    public sealed class VisualEffect : Component
    {
        public void Play()
        {
        }
    }
}
