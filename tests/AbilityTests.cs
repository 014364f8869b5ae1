using System.Linq;
using Game;
using Game.Abilities;
using Game.Player;
using Levels;
using Play;
using UnityEngine;
using UnityEngine.VFX;
using VolumetricLines;
using Xunit;

namespace Tests
{
    public class AbilityTests : GameTest
    {
        public AbilityTests()
        {
            // xUnit builds a new instance for each test, so every test starts on a freshly opened
            // level 0.
            Program.OpenLevel(0);
        }

        [Fact]
        public void BasicBulletDamagesSendsShieldHitsToTheShooterAndExpires()
        {
            var clip = new AudioClip();
            var shooter = new GameObject("Shooter").AddComponent<HealthSystem>();
            var target = Body("Target", At(0, 0, 3)).AddComponent<HealthSystem>();
            // The shield sits 3 units from each bullet's start, the same distance as the target.
            Body("Shield", At(3, 0, 3)).tag = "Shield";
            BasicBullet Fire(Vector3 from)
            {
                var bullet = Body("Bullet", from);
                // This turns the bullet's up axis onto +z (forward points down), toward the target
                // and the shield at z = 3.
                bullet.transform.rotation = Quaternion.Euler(90, 0, 0);
                bullet.AddComponent<Rigidbody>();
                var basic = bullet.AddComponent<BasicBullet>();
                Scenes.Serialize(basic, "clip", clip);
                basic.SetBullet(new BasicBullet.BulletSettings { speed = 10, damage = 5 }, shooter);
                // This is registered so the last assertion can show that destroyed and expired
                // bullets leave the list.
                LevelManager.inst.enemyProjectiles.Add(bullet.transform);
                return basic;
            }
            var hit = Fire(At(0, 0, 0));
            var parried = Fire(At(3, 0, 0));
            var missed = Fire(At(6, 0, 0));

            // At speed 10 the 3 units take 0.3 s, well inside this run.
            Run(0.5f);
            Assert.Equal(95f, target.health);
            // The shooter takes the parried bullet's 5 damage: 100 - 5 = 95.
            Assert.Equal(95f, shooter.health);
            // Destroyed objects compare equal to null, so this checks which bullets are gone.
            Assert.True(hit == null && parried == null && missed != null);
            Assert.Equal(new[] { clip, clip, clip }, AudioManager.instance.GetComponent<AudioSource>().played);
            // This is 2.1 s in total, long enough for the bullet that hit nothing to expire.
            Run(1.6f);
            Assert.True(missed == null);
            Assert.Empty(LevelManager.inst.enemyProjectiles);
        }

        [Fact]
        public void BasicLaserChargesFiresAtThePlayerInTheBeamAndDecays()
        {
            var player = PlayerEntity.inst;
            player.transform.position = At(0, 0, 8);
            var laser = new GameObject("Laser").AddComponent<BasicLaser>();
            laser.transform.position = At(0, 0, 0);
            laser._laserEffect = laser.gameObject.AddComponent<VolumetricLineBehavior>();
            // Mask 1 is layer 0, the layer new objects start on, so the player can be hit.
            laser.targetLayers = 1;
            var marker = Marker();
            marker.transform.position = At(0, 0, 0);
            laser.Initialize(new BasicLaser.LaserSettings
            {
                speed = 20, rotationSpeed = 5, dps = 10, duration = 1, width = 1, length = 12, decaySpeed = 20
            }, null, marker);

            laser.Fire();
            Assert.Equal(BasicLaser.LaserState.charging, laser.state);
            Assert.InRange(RunUntil(() => laser.state == BasicLaser.LaserState.active), 0.5f, 0.6f);
            Assert.False(marker.gameObject.activeSelf);
            Assert.Equal(Vector3.one, marker.markerZHolder.localScale);
            // The active phase lasts about duration 1 s. The end reaches the player after 0.375 s,
            // so 0.625 s × 10 ≈ 6.25 damage, leaving about 93.75.
            Assert.InRange(RunUntil(() => laser.state == BasicLaser.LaserState.ending), 0.95f, 1.05f);
            // The beam's end reaches the player after 7.5 / 20 s, then 10 a second until it ends.
            Assert.InRange(player.healthSystem.health, 93f, 94.5f);
            // Decay shortens length 12 at 20 a second: 12 / 20 = 0.6 s.
            Assert.InRange(RunUntil(() => laser.state == BasicLaser.LaserState.inactive), 0.55f, 0.65f);
            Assert.Equal(Vector3.zero, laser._laserEffect.EndPos);
        }

        [Fact]
        public void ShieldsFollowTheirTargetAndEndAfterActiveTimeOrWithTheTarget()
        {
            var target = new GameObject("Target");
            target.transform.position = At(0, 0, 0);
            BasicShield Orbit(float activeTime)
            {
                var shield = new GameObject("BasicShield");
                new GameObject("Blocker").transform.parent = shield.transform;
                var basic = shield.AddComponent<BasicShield>();
                basic.SetShield(new BasicShield.ShieldSettings
                {
                    rotationDegree = 90, rotationTimer = 0.5f, distance = 2, activeTime = activeTime
                }, target.transform, 11);
                return basic;
            }
            FullShield Full(float activeTime)
            {
                var full = new GameObject("FullShield").AddComponent<FullShield>();
                full.SetShield(new FullShield.ShieldSettings { radius = 1, activeTime = activeTime }, target.transform, 11);
                return full;
            }
            var orbit = Orbit(1.2f);
            var full = Full(1.2f);
            Run(0.1f);
            // Distance 2 puts the shield on +z of the target at the origin.
            Assert.Equal(At(0, 0, 2), orbit.transform.position);
            Assert.Equal(11, orbit.transform.GetChild(0).gameObject.layer);
            target.transform.position = At(0, 0, 1);
            Run(0.5f);
            // 0.6 s covers one 0.5 s step of 90°, turning the offset (0,0,2) to (2,0,0), added to
            // the moved target at (0,0,1).
            Assert.Equal(At(2, 0, 1), orbit.transform.position);
            Assert.Equal(At(0, 0, 1), full.transform.position);
            Run(0.7f);
            // 1.3 s in total passes activeTime 1.2.
            Assert.True(orbit == null && full == null);

            // With activeTime 0 the shields do not end on time; only losing the target ends them.
            orbit = Orbit(0);
            full = Full(0);
            Run(2f);
            Assert.True(orbit != null && full != null);
            Object.Destroy(target);
            // Destroy takes effect after the frame, so one more step is run before checking.
            Run(0.1f);
            Assert.True(orbit == null && full == null);
        }

        [Fact]
        public void ExplosionDamagesEachEnteringColliderOnceAndEnds()
        {
            // Body provides the BoxCollider used below; the victims start at z 0 and 1, inside the
            // blast's ±1.5.
            var victims = new[] { 0f, 1f }.Select(z => Body("Victim", At(0, 0, z)).AddComponent<HealthSystem>()).ToArray();
            // This victim keeps moving inside the blast for the whole run, yet it must take damage
            // only once.
            victims[0].gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
            victims[1].gameObject.AddComponent<Rigidbody>();
            var blast = Body("Explosion", At(0, 0, 0));
            // A size of 3 gives half extents of 1.5, covering both victims.
            blast.GetComponent<BoxCollider>().size = new Vector3(3, 3, 3);
            var explosion = blast.AddComponent<Explosion>();
            explosion.SetExplosion(new Explosion.ExplosionSettings { duration = 0.5f, damage = 10 }, null);

            Run(0.4f);
            Assert.All(victims, v => Assert.Equal(90f, v.health));
            Run(0.2f);
            Assert.True(explosion == null);
        }

        [Fact]
        public void PickUpLaserHitsEachEnemyInTheBeamEveryFrameWithOneEffectEach()
        {
            PlayerEntity.inst.transform.position = At(0, 0, 0);
            var enemies = new[] { 5f, 9f }.Select(z =>
            {
                var enemy = Body("Enemy", At(0, 0, z));
                enemy.tag = "Enemy";
                return enemy.AddComponent<HealthSystem>();
            }).ToArray();
            var prefabs = new GameObject("Prefabs");
            // The template sits under an inactive parent; FindObjectsOfType skips inactive
            // objects, so only spawned effects are counted.
            prefabs.SetActive(false);
            var effect = new GameObject("Hit");
            effect.transform.parent = prefabs.transform;
            var laser = new GameObject("PickUpLaser").AddComponent<PickUpLaser>();
            laser.transform.position = At(0, 0, 0);
            laser.laserEffect = laser.gameObject.AddComponent<VolumetricLineBehavior>();
            laser.collisionPrefab = effect.AddComponent<VisualEffect>();
            laser.targetLayers = 1;

            laser.Activate(0.5f, 2f);
            Run(10 * Program.Frame);
            // 100 - 2 × 11 = 78: 2 per hit and 11 hits over the ten frames run.
            Assert.All(enemies, e => Assert.Equal(100f - 2 * 11, e.health));
            // This expects one effect per enemy, not one per hit.
            Assert.Equal(2, Object.FindObjectsOfType<VisualEffect>().Length);
            Run(0.5f);
            Assert.True(laser == null);
            Assert.Empty(Object.FindObjectsOfType<VisualEffect>());
        }

        [Fact]
        public void ShockwaveGrowsToHalfItsScaleHitsEachEnemyOnceAndTriggersOnce()
        {
            var enemy = Body("Enemy", At(0, 0, 3));
            enemy.tag = "Enemy";
            enemy.AddComponent<Rigidbody>();
            var health = enemy.AddComponent<HealthSystem>();
            var wave = new GameObject("Shockwave");
            wave.transform.position = At(0, 0, 0);
            var capsule = wave.AddComponent<CapsuleCollider>();
            // Starting at radius 0, the enemy at z = 3 is reached only as the wave grows.
            capsule.radius = 0;
            var shockwave = wave.AddComponent<PickUpShockwave>();
            shockwave.ps = wave.AddComponent<ParticleSystem>();

            shockwave.Trigger(10, 1, 5);
            // A second trigger is ignored; its 50 damage or scale 20 would show in the assertions
            // below.
            shockwave.Trigger(20, 2, 50);
            Run(0.95f);
            Assert.Equal(95f, health.health);
            Assert.Equal(10f, shockwave.scale);
            // This expects the radius to approach half of scale 10, that is 5, near the end of the
            // 1 s wave.
            Assert.InRange(capsule.radius, 4.6f, 5f);
            Run(0.1f);
            Assert.True(shockwave == null);
        }
    }
}
