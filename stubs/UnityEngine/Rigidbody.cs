// Stand-in for UnityEngine.Rigidbody: its velocity moves its object each frame.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
    }
}
