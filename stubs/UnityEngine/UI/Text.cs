// Stand-in for UnityEngine.UI.Text: holds the text it shows.
namespace UnityEngine.UI
{
    public sealed class Text : Component
    {
        public string text;
    }
}
