// Stand-in for UnityEngine.Renderer: holds its shared materials and draws nothing.
namespace UnityEngine
{
    public sealed class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
    }
}
