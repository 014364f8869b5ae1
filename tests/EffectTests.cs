/*
 * Tests four effect components by building each one in code, or in scene 0 for the sound test,
 * then stepping fixed frames through the base class's Run and checking transforms, played audio
 * clips and material values. Each test sets its public fields before the first Run, so the first
 * stepped frame already sees them.
 */
using System;
using Game;
using Game.Effects;
using Play;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class EffectTests : GameTest
    {
        [Fact]
        public void GroundMarkerCallsBackOnceAtTheTargetScaleInEachMode()
        {
            // Covers every ScaleMode value, so a newly added mode is tested as well; each pass
            // builds a fresh marker and counter so that no scale or call count carries over.
            foreach (GroundMarker.ScaleMode mode in Enum.GetValues(typeof(GroundMarker.ScaleMode)))
            {
                var marker = Marker();
                int calls = 0;
                marker.Initialize(m => calls++, new GroundMarker.GroundMarkerSettings
                {
                    scaleMode = mode, targetScale = new Vector3(3, 1, 4), scaleSpeed = new Vector3(10, 0, 10)
                });
                marker.Activate();
                // After 0.1 s the sequential modes have only begun their first axis, so the second
                // axis must still be at its starting scale of 1.
                Run(0.1f);
                // xz grows X first and zx grows Z first.
                if (mode == GroundMarker.ScaleMode.xz) Assert.Equal(1f, marker.markerZHolder.localScale.z);
                if (mode == GroundMarker.ScaleMode.zx) Assert.Equal(1f, marker.markerX.localScale.x);
                // A further second is far more than the time needed to reach 3 and 4 at speed 10,
                // so the single call shows the callback fires once on arrival and not on every
                // later frame.
                Run(1f);
                Assert.Equal(1, calls);
                // The single-axis modes x and z leave the other axis below its target, while every
                // other mode reaches both; the check uses >= because a frame step can overshoot.
                Assert.Equal(mode != GroundMarker.ScaleMode.z, marker.markerX.localScale.x >= 3);
                Assert.Equal(mode != GroundMarker.ScaleMode.x, marker.markerZHolder.localScale.z >= 4);
            }
        }

        [Fact]
        public void ParrySoundPlaysOnlyOnAParryContact()
        {
            // Loading scene 0 and running a frame creates AudioManager.instance, which the sound
            // is played through.
            SceneManager.LoadScene(0);
            Run(Program.Frame);
            var clip = new AudioClip();
            Scenes.Serialize(Body("Sword", At(0, 0, 0)).AddComponent<ParrySound>(), "clip", clip);
            // Both bodies sit 0.5 from the sword with unit box colliders, so both overlap it, and
            // only the one tagged Parry may cause a sound.
            Body("Other", At(0.5f, 0, 0)).AddComponent<Rigidbody>();
            var parry = Body("Parry", At(-0.5f, 0, 0));
            parry.tag = "Parry";
            parry.AddComponent<Rigidbody>();

            Run(Program.Frame);
            // Exactly one clip has played, which shows that contact with the untagged body played
            // nothing.
            Assert.Equal(new[] { clip }, AudioManager.instance.GetComponent<AudioSource>().played);
        }

        [Fact]
        public void ContinuousMoverGoesToTargetAndBackWhileSpinning()
        {
            var mover = new GameObject("Mover").AddComponent<ContinuousMover>();
            mover.transform.localPosition = new Vector3(5, 5, 5);
            mover.target = new Vector3(0, 2, 0);
            mover.speed = 4;
            mover.move = true;
            mover.rotate = true;
            mover.rotAxis = Vector3.up;
            mover.rotSpeed = 0.25f;

            Run(0.5f);
            Assert.InRange(mover.transform.localPosition.y, 1.8f, 2f);
            Run(0.5f);
            Assert.InRange(mover.transform.localPosition.y, 0f, 0.5f);
            // A rotSpeed of 0.25 over one second gives 90 degrees, which is 0.25 of a full turn.
            Assert.InRange(mover.transform.rotation.eulerAngles.y, 89.9f, 90.1f);
        }

        [Fact]
        public void TesterWritesRadiusAndStateToTheSharedMaterialsAndFlipsItsMode()
        {
            var material = new Material();
            var renderer = new GameObject("Tester").AddComponent<Renderer>();
            // The same material appears twice in sharedMaterials, so the values read back show
            // that the writes land on the shared material itself.
            renderer.sharedMaterials = new[] { material, material };
            var tester = renderer.gameObject.AddComponent<Tester>();
            tester.swapRatio = 0;

            Run(0.25f);
            // After 0.25 s the distance is 25 and the state is 0; after a further 0.8 s the
            // distance is about 5 and the state has flipped to 1.
            Assert.Equal(25f, material.GetFloat("Singularity_Distance"), 2);
            Assert.Equal(0, material.GetInt("Current_State"));
            Run(0.8f);
            Assert.Equal(5f, material.GetFloat("Singularity_Distance"), 0);
            Assert.Equal(1, material.GetInt("Current_State"));
        }
    }
}
