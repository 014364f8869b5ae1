/*
 * Tests LevelManager in level 0: floor generation, pack patterns and their offsets, wave timing
 * through to the win screen, and losing and then resetting after the player dies. Waves are
 * replaced using the Scenes helpers, and time is advanced with Run or RunUntil.
 */
using System.Linq;
using Game.Enemies.Types;
using Game.Player;
using Levels;
using Play;
using UnityEngine;
using Xunit;
using Game.Abilities;

namespace Tests
{
    public class LevelTests : GameTest
    {
        [Fact]
        public void GenerateFloorBuildsACentredGridAndClearsTheOldOne()
        {
            Program.OpenLevel(0);
            var manager = LevelManager.inst;
            manager.floorSize = new Vector2Int(5, 4);
            manager.floorTileSize = new Vector2(2, 3);
            manager.GenerateFloor();

            var tiles = Object.FindObjectsOfType<FloorTile>();
            // A 5 by 4 grid gives 20 tiles. The exact count also shows that no tile from before
            // GenerateFloor remains.
            Assert.Equal(20, tiles.Length);
            // Five columns 2 apart, centred on 0, give x values from -4 to 4. Four rows 3 apart
            // give z values from -6 to 3, so the even row count leaves one more row on the
            // negative side.
            Assert.Equal(new float[] { -4, -2, 0, 2, 4 }, tiles.Select(t => t.transform.position.x).Distinct().OrderBy(x => x));
            Assert.Equal(new float[] { -6, -3, 0, 3 }, tiles.Select(t => t.transform.position.z).Distinct().OrderBy(z => z));
            Assert.All(tiles, t => Assert.Equal(new Vector3(2, 1, 3), t.transform.localScale));
        }

        [Fact]
        public void EachPatternSpawnsItsCountMovingAlongItsDirection()
        {
            Program.OpenLevel(0);
            // Each pattern gets size 4 and its own direction, its index i, so the spawned enemies
            // can be counted per pattern through movementParameters.direction.
            var patterns = new[]
            {
                Pack.SpawningPattern.box, Pack.SpawningPattern.rectangle, Pack.SpawningPattern.sphere,
                Pack.SpawningPattern.circle, Pack.SpawningPattern.cross, Pack.SpawningPattern.twolines
            };
            LevelManager.inst.levels[0] = Scenes.MakeLevel(1f,
                Scenes.MakeWave(false, patterns.Select((p, i) => Scenes.MakePack(p, 4, i)).ToArray()));
            Run(2 * Program.Frame);

            var enemies = LevelManager.inst.enemyInstances;
            Assert.Equal(new[] { 25, 16, 21, 16, 9, 8 },
                Enumerable.Range(0, 6).Select(d => enemies.Count(e => e.movementParameters.direction == d)));
            // Each direction turns the base velocity (0,0,-4) by 45 degrees per step about y.
            Assert.All(enemies, e => Assert.Equal(
                Quaternion.Euler(0, 45 * e.movementParameters.direction, 0) * new Vector3(0, 0, -4),
                e.GetComponent<Rigidbody>().velocity));

            var shifted = Scenes.MakePack(Pack.SpawningPattern.twolines, 4, 0);
            shifted.packOffset = new Vector3(3, 0, 0);
            LevelManager.inst.SpawnPack(shifted);
            // The six patterns spawn 25+16+21+16+9+8 = 95 enemies, so Skip(95) keeps only the
            // shifted pack. Its two lines sit at x 2 and 4, which is 1 on each side of the offset
            // 3.
            Assert.Equal(new float[] { 2, 4 }, enemies.Skip(95).Select(e => e.transform.position.x).Distinct().OrderBy(x => x));
        }

        [Fact]
        public void WavesWaitForTheClearAndTheDelayAndTheLastClearWins()
        {
            Program.OpenLevel(0);
            var manager = LevelManager.inst;
            var flank = Scenes.MakePack(Pack.SpawningPattern.box, 0, 2);
            flank.packOffset = new Vector3(5, 0, 0);
            manager.levels[0] = Scenes.MakeLevel(1f,
                Scenes.MakeWave(false, Scenes.MakePack(Pack.SpawningPattern.box, 0, 0)),
                Scenes.MakeWave(true, flank),
                Scenes.MakeWave(true, Scenes.MakePack(Pack.SpawningPattern.box, 0, 4)));
            Run(Program.Frame);
            // The first wave is a single enemy, spawned after one frame.
            var first = manager.enemyInstances.Single();

            // It dies leaving the death zone and is reported at once.
            RunUntil(() => first == null);
            Assert.Empty(manager.enemyInstances);
            Assert.Equal(0, manager.currentWave);
            // The next wave waits for the clear and then for the level's 1-second delay, so it
            // arrives within 1 to 1.3 s.
            Assert.InRange(RunUntil(() => manager.currentWave == 1), 1f, 1.3f);

            // spawnIfNotClear: the next wave comes on the delay alone.
            Assert.InRange(RunUntil(() => manager.currentWave == 2), 0.9f, 1.1f);
            // The second wave's enemy is still alive when the third wave's enemy arrives, so there
            // are two.
            Assert.Equal(2, manager.enemyInstances.Count);

            foreach (var enemy in manager.enemyInstances.ToList())
                enemy.GetComponent<Game.HealthSystem>().DealDamage(1000);
            // Killing the last wave brings up the win screen within 0.3 s. It stops time and
            // disables the player's collider.
            RunUntil(() => IngameUIHandler.inst.winScreen.activeSelf, 0.3f);
            Assert.False(IngameUIHandler.inst.loseScreen.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(PlayerEntity.inst.GetComponent<Collider>().enabled);
            var position = PlayerEntity.inst.transform.position;
            Host.SetAxis("Horizontal", 1f);
            Time.timeScale = 1f;
            Run(0.5f);
            // Even with time restored and the horizontal axis held, the player does not move after
            // a win.
            Assert.Equal(position, PlayerEntity.inst.transform.position);
        }

        [Fact]
        public void PlayerDeathLosesAndResetRestoresTheLevel()
        {
            Program.OpenLevel(0);
            var manager = LevelManager.inst;
            var player = PlayerEntity.inst;
            Host.SetAxis("Horizontal", 1f);
            Run(1f);
            // A registered enemy projectile and a PickUpShockwave are created so that the test can
            // later check ResetLevel destroys them.
            var projectile = new GameObject("Projectile").transform;
            manager.enemyProjectiles.Add(projectile);
            var pickUp = new GameObject("PickUp").AddComponent<PickUpShockwave>();

            player.healthSystem.DealDamage(100);
            Assert.True(IngameUIHandler.inst.loseScreen.activeSelf);
            Assert.False(IngameUIHandler.inst.winScreen.activeSelf);
            Assert.Equal(0f, Time.timeScale);

            manager.ResetLevel();
            // ResetLevel puts the player back at the origin straight away. The axis is still held,
            // so half a second later the player has moved more than 2 along x.
            Assert.Equal(Vector3.zero, player.transform.position);
            Run(0.5f);
            Assert.True(player.transform.position.x > 2f);
            Assert.Equal(100f, player.healthSystem.health);
            Assert.Empty(Object.FindObjectsOfType<EnemyEntity>());
            // Destroyed Unity objects compare equal to null, which is how these references show
            // that both were removed.
            Assert.True(projectile == null && pickUp == null);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(player.GetComponent<Collider>().enabled);

            // The old wave's wait is cancelled; the level starts again only when forced.
            Run(4.5f);
            // StartLevel without the second argument leaves the level empty. Passing true restarts
            // at wave 0, and its nine enemies spawn at once.
            manager.StartLevel(0);
            Assert.Empty(manager.enemyInstances);
            manager.StartLevel(0, true);
            Assert.Equal(0, manager.currentWave);
            Assert.Equal(9, manager.enemyInstances.Count);
        }
    }
}
