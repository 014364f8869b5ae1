using UnityEngine;

// This is a simple ScriptableObject used to display information in a friendly way in the inspector
public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;

    /// <summary>
    /// Serializable so the section array is stored with the asset and shown in the inspector.
    /// </summary>
    [System.Serializable]
    public class Section
    {
        public string heading;
        public string text;
        public string linkText;
        public string url;
    }
}
