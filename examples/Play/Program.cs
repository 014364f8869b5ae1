using System;
using System.Globalization;
using Game.Enemies.Types;
using Game.Player;
using Levels;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Play
{
    /// <summary>
    /// Plays the engine's part: loads the main menu, clicks through level selection as a player
    /// would and runs the level's frames. Arguments: level (default 0), seconds (default 60).
    /// </summary>
    public static class Program
    {
        public const float Frame = 1f / 60f;

        public static int Main(string[] args)
        {
            int level = args.Length > 0 ? int.Parse(args[0]) : 0;
            float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 60f;

            Scenes.Register();
            OpenLevel(level);
            Host.SetAxis("Horizontal", 1f);
            for (int frame = 0; frame < seconds / Frame; frame++)
            {
                if (frame == 60)
                    Host.SetAxis("Horizontal", 0f);
                Host.Step(Frame);
            }

            var ui = IngameUIHandler.inst;
            var screen = ui.winScreen.activeSelf ? "win" : ui.loseScreen.activeSelf ? "lose" : "none";
            Console.WriteLine("Level " + LevelManager.inst.currentLevel + ", wave " + LevelManager.inst.currentWave +
                              ", enemies alive " + UnityEngine.Object.FindObjectsOfType<EnemyEntity>().Length +
                              ", player health " + PlayerEntity.inst.healthSystem.health + ", end screen " + screen);
            return 0;
        }

        /// <summary>
        /// Main menu, level selection, the level, load: the level scene is built at the end of
        /// the last frame, and its first frame starts the level.
        /// </summary>
        public static void OpenLevel(int level)
        {
            SceneManager.LoadScene(0);
            Host.Step(Frame);
            Scenes.mainMenu.SetActive(false);
            Scenes.levelSelection.gameObject.SetActive(true);
            Host.Step(Frame);
            Scenes.levelSelection.SelectLevel(level);
            Scenes.levelSelection.LoadLevel();
            Host.Step(Frame);
        }
    }
}
