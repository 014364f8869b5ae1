/*
 * Switches between the settings sub-panels by toggling GameObjects and keeps the control-scheme
 * name in step between a Text label and the shared settings singleton. Each sub-panel is opened
 * from the overview, and BackToOverview hides both sub-panels whichever one is open.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace UI
{
    public class SettingsMenuHandler : MonoBehaviour
    {

        [SerializeField] private GameObject mainMenu;
        [SerializeField] private GameObject settingsMenuOverview;
        [SerializeField] private GameObject controlsMenu;
        [SerializeField] private GameObject audioMenu;
        [SerializeField] private Text schemeText;

        /// <summary>
        /// Refreshes the label every time the panel becomes active, so a scheme stored while it was
        /// hidden shows up.
        /// </summary>
        void OnEnable()
        {
            schemeText.text = Game.SettingsManager.instance.bindingGroup;
        }

        public void ControlsMenuButton()
        {
            controlsMenu.SetActive(true);
            settingsMenuOverview.SetActive(false);
        }
        
        public void BackToOverview()
        {
            controlsMenu.SetActive(false);
            audioMenu.SetActive(false);
            settingsMenuOverview.SetActive(true);
        }

        public void AudioMenuButton()
        {
            audioMenu.SetActive(true);
            settingsMenuOverview.SetActive(false);
        }

        public void MainMenuButton()
        {
            mainMenu.SetActive(true);
            gameObject.SetActive(false);
        }

        public void SetControlScheme(string schemeName)
        {
            // Updates the label directly as well, because OnEnable only runs when the panel is
            // activated, not while it stays open.
            schemeText.text = schemeName;
            Game.SettingsManager.instance.bindingGroup = schemeName;
        }
    }
}
