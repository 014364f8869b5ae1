/*
 * Drives a level-picking panel. Choosing an index shows that level's preview sprite when one
 * exists and stores the index in the shared settings singleton. Loading opens build scene 1
 * without passing the index itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UI
{
    public class LevelSelectionMenuHandler : MonoBehaviour
    {
        public GameObject mainMenu;

        [SerializeField] private List<Sprite> levelPreviewSprites;
        [SerializeField] private Image levelPreview;
        
        private sbyte _selectedLevel = 0;
        void Start()
        {
            // Applies level 0 on startup so the preview image and the stored setting agree before
            // any button is pressed.
            SelectLevel(_selectedLevel);
        }

        public void MainMenuButton()
        {
            gameObject.SetActive(false);
            mainMenu.SetActive(true);
        }

        public void SelectLevel(int levelNumber)
        {
            // An index past the sprite list only logs a warning. For example, index 3 with three
            // sprites logs "Level4", and the index is still stored below.
            if (levelNumber >= levelPreviewSprites.Count)
            {
                Debug.LogWarning("No preview image exists for Level" + (levelNumber + 1).ToString());
            }
            else
            {
                levelPreview.overrideSprite = levelPreviewSprites[levelNumber];
            }

            Game.SettingsManager.instance.levelIndex = levelNumber;
        }

        public void LoadLevel()
        {
            SceneManager.LoadScene(1);
        }
    } 
}
