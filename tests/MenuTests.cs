/*
 * Tests the level selection and settings menus of scene 0. The constructor loads the scene, runs
 * one frame and hides the main menu, so each back button can be shown to bring it back. Selection
 * stores the chosen index in SettingsManager.instance. The settings pages are children 0 to 2 of
 * the settings menu.
 */
using Game;
using Levels;
using Play;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        public MenuTests()
        {
            SceneManager.LoadScene(0);
            Run(Program.Frame);
            Scenes.mainMenu.SetActive(false);
        }

        [Fact]
        public void LevelSelectionShowsThePreviewStoresTheIndexAndLoadsThatLevel()
        {
            var selection = Scenes.levelSelection;
            selection.gameObject.SetActive(true);
            Run(Program.Frame);
            // The preview is the first Image found once the selection menu is active. It starts
            // with level 0's sprite.
            var preview = Object.FindObjectsOfType<Image>()[0];
            Assert.Same(Scenes.levelPreviews[0], preview.overrideSprite);

            selection.SelectLevel(1);
            Assert.Same(Scenes.levelPreviews[1], preview.overrideSprite);
            Assert.Equal(1, SettingsManager.instance.levelIndex);
            // Index 5 is still stored, but the preview keeps level 1's sprite.
            selection.SelectLevel(5);
            Assert.Same(Scenes.levelPreviews[1], preview.overrideSprite);
            Assert.Equal(5, SettingsManager.instance.levelIndex);

            selection.MainMenuButton();
            Assert.True(Scenes.mainMenu.activeSelf);
            Assert.False(selection.gameObject.activeSelf);

            selection.SelectLevel(1);
            // After SelectLevel(1), LoadLevel opens level 1 at wave 0 within two frames.
            selection.LoadLevel();
            Run(2 * Program.Frame);
            Assert.Equal(1, LevelManager.inst.currentLevel);
            Assert.Equal(0, LevelManager.inst.currentWave);
        }

        [Fact]
        public void SettingsPagesOpenAndCloseAndTheSchemeLabelFollowsTheSetting()
        {
            var settings = Scenes.settingsMenu;
            settings.gameObject.SetActive(true);
            var overview = settings.transform.GetChild(0).gameObject;
            var controls = settings.transform.GetChild(1).gameObject;
            var audio = settings.transform.GetChild(2).gameObject;
            var scheme = controls.transform.GetChild(0).GetComponent<Text>();
            // The scheme label starts with the stored bindingGroup.
            Assert.Equal(SettingsManager.instance.bindingGroup, scheme.text);

            // Each page button shows its page and hides the overview, and BackToOverview reverses
            // that.
            settings.ControlsMenuButton();
            Assert.True(controls.activeSelf);
            Assert.False(overview.activeSelf);
            settings.BackToOverview();
            Assert.True(overview.activeSelf);
            Assert.False(controls.activeSelf);
            settings.AudioMenuButton();
            Assert.True(audio.activeSelf);
            Assert.False(overview.activeSelf);
            settings.BackToOverview();
            Assert.True(overview.activeSelf);
            Assert.False(audio.activeSelf);

            // SetControlScheme updates both the label and the stored bindingGroup.
            settings.SetControlScheme("Gamepad");
            Assert.Equal("Gamepad", scheme.text);
            Assert.Equal("Gamepad", SettingsManager.instance.bindingGroup);

            settings.MainMenuButton();
            Assert.True(Scenes.mainMenu.activeSelf);
            Assert.False(settings.gameObject.activeSelf);
            SettingsManager.instance.bindingGroup = "Joystick";
            settings.gameObject.SetActive(true);
            // The label is refreshed from bindingGroup when the menu is activated again, so a
            // value set directly while the menu was hidden appears.
            Assert.Equal("Joystick", scheme.text);
        }
    }
}
