/*
 * Keeps a single settings object alive across scene loads: the first instance claims the static
 * slot and is kept on load, while a later copy destroys itself.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Settings kept across scene loads.
    /// </summary>
    public class SettingsManager : MonoBehaviour
    {
        public static SettingsManager instance;

        public int levelIndex;
        public string bindingGroup = "Keyboard&Mouse";

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else if (instance != this)
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);
        }
    }
}
