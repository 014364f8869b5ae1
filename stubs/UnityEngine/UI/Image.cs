// Stand-in for UnityEngine.UI.Image: holds the sprite it shows.
namespace UnityEngine.UI
{
    public sealed class Image : Component
    {
        public Sprite overrideSprite;
    }
}
