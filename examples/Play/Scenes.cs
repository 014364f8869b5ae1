/*
 * Builds the host's two scenes by build index: Register hands BuildMainMenu (0) and BuildLevel (1)
 * to Host. Host runs one when a load is pending and holds every Awake and OnEnable until the build
 * returns, then sends them in the order the components were added, so builders may wire references
 * after AddComponent. The public statics keep the built menu objects and the enemy template for
 * outside callers, and each build overwrites them.
 */
using System.Collections.Generic;
using Game;
using Game.Enemies.Types;
using Game.Player;
using Levels;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// Builds the scenes as the editor's scene files hold them: build index 0 is the main menu,
    /// 1 the level.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The menu root; Program.OpenLevel turns it off when it opens level selection.
        /// </summary>
        public static GameObject mainMenu;
        public static LevelSelectionMenuHandler levelSelection;
        public static SettingsMenuHandler settingsMenu;
        public static List<Sprite> levelPreviews;
        /// <summary>
        /// The enemy template that MakePack copies into every pack, so BuildLevel sets it before
        /// MakeLevels; the template is destroyed with its scene on the next load.
        /// </summary>
        public static Transform enemyPrefab;

        public static void Register()
        {
            Host.RegisterScene(0, BuildMainMenu);
            Host.RegisterScene(1, BuildLevel);
        }

        private static void BuildMainMenu()
        {
            // SettingsManager and AudioManager call DontDestroyOnLoad in Awake, so they outlive
            // the switch to the level scene; building this scene again would add copies that their
            // Awake destroys.
            new GameObject("SettingsManager").AddComponent<SettingsManager>();
            var audio = new GameObject("AudioManager");
            audio.AddComponent<AudioSource>();
            audio.AddComponent<AudioManager>();
            mainMenu = new GameObject("MainMenu");

            levelSelection = Hidden("LevelSelection", null).AddComponent<LevelSelectionMenuHandler>();
            levelSelection.mainMenu = mainMenu;
            levelPreviews = new List<Sprite> { new Sprite { name = "Level 1" }, new Sprite { name = "Level 2" } };
            // Goes by the private field's name: a renamed field makes GetField return null and the
            // call throw.
            Serialize(levelSelection, "levelPreviewSprites", levelPreviews);
            Serialize(levelSelection, "levelPreview", Child("Preview", levelSelection.gameObject).AddComponent<Image>());

            settingsMenu = Hidden("SettingsMenu", null).AddComponent<SettingsMenuHandler>();
            Serialize(settingsMenu, "mainMenu", mainMenu);
            Serialize(settingsMenu, "settingsMenuOverview", Child("Overview", settingsMenu.gameObject));
            var controls = Hidden("Controls", settingsMenu.gameObject);
            controls.AddComponent<ControlsMenuHandler>();
            Serialize(settingsMenu, "controlsMenu", controls);
            Serialize(settingsMenu, "audioMenu", Hidden("Audio", settingsMenu.gameObject));
            Serialize(settingsMenu, "schemeText", Child("Scheme", controls).AddComponent<Text>());
        }

        private static void BuildLevel()
        {
            // An inactive root, so the Enemy and FloorTile templates under it are not woken or
            // updated.
            var prefabs = Hidden("Prefabs", null);
            var enemy = Child("Enemy", prefabs);
            enemy.tag = "Enemy";
            // Speed is fixed here; InitiateMovement later writes the pack's direction into the
            // same parameters.
            enemy.AddComponent<EnemyEntity>().movementParameters.speed = 4f;
            enemy.AddComponent<HealthSystem>();
            enemy.AddComponent<Rigidbody>();
            enemy.AddComponent<BoxCollider>().size = new Vector3(0.8f, 1, 0.8f);
            var tile = Child("FloorTile", prefabs);
            tile.AddComponent<FloorTile>();

            // Must come before any GameEntity in this build, because GameEntity.Awake reads
            // StateManager.inst and the held Awake calls run in the order the components were
            // added.
            new GameObject("StateManager").AddComponent<StateManager>();
            var levelManager = new GameObject("LevelManager").AddComponent<LevelManager>();
            levelManager.floorTilePrefab = tile.transform;
            levelManager.floorSize = new Vector2Int(10, 10);
            levelManager.floorTileSize = new Vector2(2, 2);
            enemyPrefab = enemy.transform;
            levelManager.levels = MakeLevels();
            levelManager.GenerateFloor();

            var player = new GameObject("Player") { tag = "Player" };
            player.AddComponent<Rigidbody>();
            player.AddComponent<BoxCollider>();
            player.AddComponent<HealthSystem>();
            player.AddComponent<PlayerController>();
            player.AddComponent<PlayerEntity>();

            var ui = new GameObject("IngameUI").AddComponent<IngameUIHandler>();
            // Both screens are set before IngameUIHandler.Awake runs, which hides them and would
            // throw if either were missing.
            ui.winScreen = Child("WinScreen", ui.gameObject);
            ui.loseScreen = Child("LoseScreen", ui.gameObject);
            new GameObject("PickUpManager").AddComponent<PickUpManager>();

            // The enemies spawn outside the bounds and fly in; the death zone is a band across
            // their path.
            new GameObject("Bounds") { tag = "Bounds" }.AddComponent<BoxCollider>().size = new Vector3(20, 4, 20);
            // Both boxes are centred on the origin: Bounds spans x and z from -10 to 10, and this
            // band spans x from -11 to 11 and z from -1.5 to 1.5.
            new GameObject("DeathZone") { tag = "DeathZone" }.AddComponent<BoxCollider>().size = new Vector3(22, 4, 3);
        }

        /// <summary>
        /// Two levels of three waves each; packs head in 45-degree steps, so direction 4 is 180
        /// degrees and 7 is 315.
        /// </summary>
        private static List<Level> MakeLevels()
        {
            return new List<Level>
            {
                MakeLevel(3f,
                    MakeWave(false, MakePack(Pack.SpawningPattern.box, 2, 0)),
                    MakeWave(false, MakePack(Pack.SpawningPattern.rectangle, 3, 4), MakePack(Pack.SpawningPattern.cross, 2, 1)),
                    MakeWave(false, MakePack(Pack.SpawningPattern.twolines, 3, 0))),
                MakeLevel(2f,
                    MakeWave(true, MakePack(Pack.SpawningPattern.sphere, 4, 0)),
                    MakeWave(false, MakePack(Pack.SpawningPattern.circle, 4, 4), MakePack(Pack.SpawningPattern.box, 1, 3)),
                    MakeWave(false, MakePack(Pack.SpawningPattern.twolines, 2, 5), MakePack(Pack.SpawningPattern.cross, 2, 7)))
            };
        }

        /// <summary>
        /// Reads enemyPrefab at the moment of the call, and leaves enemySize at one unit and
        /// packOffset at zero.
        /// </summary>
        public static Pack MakePack(Pack.SpawningPattern pattern, int packSize, int direction) => new Pack
        {
            spawningPattern = pattern, prefab = enemyPrefab, packSize = packSize, direction = direction,
            movementPattern = MovementPattern.Line
        };

        public static Wave MakeWave(bool spawnIfNotClear, params Pack[] packs) =>
            new Wave { spawnIfNotClear = spawnIfNotClear, packs = new List<Pack>(packs) };

        public static Level MakeLevel(float waveDelay, params Wave[] waves)
        {
            var level = ScriptableObject.CreateInstance<Level>();
            level.waveDelay = waveDelay;
            level.waves.AddRange(waves);
            return level;
        }

        private static GameObject Child(string name, GameObject parent)
        {
            var child = new GameObject(name);
            if (parent != null)
                child.transform.parent = parent.transform;
            return child;
        }

        private static GameObject Hidden(string name, GameObject parent)
        {
            var hidden = Child(name, parent);
            hidden.SetActive(false);
            return hidden;
        }

        /// <summary>
        /// Sets a private [SerializeField] as the scene file would.
        /// </summary>
        public static void Serialize(object target, string field, object value)
        {
            // Only fields declared on the target's own runtime type are found, since private
            // fields of a base class are not returned this way.
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
