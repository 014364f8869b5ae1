/*
 * Tests enemy movement and the Order and Chaos states in level 0. The constructor opens that level
 * and destroys its DeathZone, so enemies that leave the arena survive and can be observed. Tests
 * replace the level's waves using the Scenes helpers, and StateManager.inst.Reset switches the
 * state at once.
 */
using System.Collections.Generic;
using System.Linq;
using Game;
using Game.Enemies.Types;
using Levels;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EnemyTests : GameTest
    {
        public EnemyTests()
        {
            Program.OpenLevel(0);
            // Single throws unless there is exactly one collider tagged DeathZone.
            Object.Destroy(Object.FindObjectsOfType<Collider>().Single(c => c.CompareTag("DeathZone")).gameObject);
        }

        [Fact]
        public void OrderFliesStraightChaosWandersAndLeavingTheBoundsWraps()
        {
            // The last argument of MakePack is the direction index. Direction 0 moves along
            // (0,0,-4), and direction 2, which is turned 90 degrees about y, moves along (-4,0,0).
            var offCentre = Scenes.MakePack(Pack.SpawningPattern.box, 0, 0);
            offCentre.packOffset = new Vector3(3, 0, 0);
            LevelManager.inst.levels[0] = Scenes.MakeLevel(1f,
                Scenes.MakeWave(false, offCentre, Scenes.MakePack(Pack.SpawningPattern.box, 0, 2)));
            // Two frames are enough for the one-second level to spawn its first wave.
            Run(2 * Program.Frame);
            var enemy = LevelManager.inst.enemyInstances[0];
            var across = LevelManager.inst.enemyInstances[1];
            var body = enemy.GetComponent<Rigidbody>();
            var straight = new Vector3(0, 0, -4);
            Assert.Equal(straight, body.velocity);

            // In Order they cross the bounds and come back in on the far side, through the origin
            // on the axis they left by.
            Run(6.6f);
            Assert.Equal(straight, body.velocity);
            Assert.Equal(new Vector3(-4, 0, 0), across.GetComponent<Rigidbody>().velocity);
            // Each enemy has come back in on the far side of the axis it left by, and keeps its
            // offset on the other axis: x stays 3 from the pack offset and z stays 0.
            Assert.True(enemy.transform.position.z > 5f && across.transform.position.x > 5f);
            Assert.Equal(3f, enemy.transform.position.x, 3);
            Assert.Equal(0f, across.transform.position.z, 3);

            StateManager.inst.Reset(GameEntity.State.Chaos);
            var headings = new HashSet<Vector3>();
            for (int i = 0; i < 8; i++)
            {
                Run(1f);
                // In Chaos the speed stays at 4, but over eight seconds the heading takes more
                // than one value.
                Assert.Equal(4f, body.velocity.magnitude, 3);
                headings.Add(body.velocity);
            }
            Assert.True(headings.Count > 1);

            StateManager.inst.Reset(GameEntity.State.Order);
            // Seven seconds after the switch back to Order, the enemy again flies straight along
            // its spawn direction.
            Run(7f);
            Assert.Equal(straight, body.velocity);
        }

        [Fact]
        public void BeforeTheFirstEntryAndInTheFirstTwoSecondsTheMovementIsKept()
        {
            var enemy = Object.Instantiate(Scenes.enemyPrefab).GetComponent<EnemyEntity>();
            enemy.transform.position = new Vector3(0, 0.5f, 20);
            // InitiateMovement(Line, 4) gives a velocity of (0,0,4). The first enemy starts beyond
            // the bounds at z 20, and the second starts just inside at z 9.8.
            enemy.InitiateMovement(MovementPattern.Line, 4);
            var inside = Object.Instantiate(Scenes.enemyPrefab).GetComponent<EnemyEntity>();
            inside.transform.position = new Vector3(0, 0.5f, 9.8f);
            inside.InitiateMovement(MovementPattern.Line, 4);

            // Outside the bounds a state change keeps the spawn velocity; leaving them in the
            // level's first two seconds does not wrap.
            Run(Program.Frame);
            StateManager.inst.Reset(GameEntity.State.Chaos);
            Run(1f);
            // The enemy outside the bounds still has its spawn velocity one second after the
            // change to Chaos.
            Assert.Equal(new Vector3(0, 0, 4), enemy.GetComponent<Rigidbody>().velocity);
            Assert.True(inside.transform.position.z > 10.5f);
        }

        [Fact]
        public void TheStateFlipsForAllAfterItsDurationAndResetSetsItAtOnce()
        {
            Run(2 * Program.Frame);
            var enemies = LevelManager.inst.enemyInstances.ToList();
            Assert.All(enemies, e => Assert.Equal(GameEntity.State.Order, e.state));

            // Until just before stateDuration has passed, every enemy is still in Order.
            Run(StateManager.inst.stateDuration - 0.1f);
            Assert.All(enemies, e => Assert.Equal(GameEntity.State.Order, e.state));
            Run(0.2f);
            Assert.Equal(GameEntity.State.Chaos, StateManager.inst.state);
            Assert.All(enemies, e => Assert.Equal(GameEntity.State.Chaos, e.state));
            // A newly created enemy takes the current state rather than Order.
            Assert.Equal(GameEntity.State.Chaos, Object.Instantiate(Scenes.enemyPrefab).GetComponent<EnemyEntity>().state);

            StateManager.inst.Reset(GameEntity.State.Order);
            // Reset changes the state of every existing enemy straight away, with no frame run in
            // between.
            Assert.All(Object.FindObjectsOfType<EnemyEntity>(), e => Assert.Equal(GameEntity.State.Order, e.state));
        }
    }
}
