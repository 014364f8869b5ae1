using System;
using Game.Effects;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from an empty world with the start's scenes registered, and runs frames
    /// of the start's length.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            Host.Clear();
            Scenes.Register();
        }

        protected static void Run(float seconds)
        {
            for (int i = 0; i < (int) (seconds / Program.Frame + 0.5f); i++)
                Host.Step(Program.Frame);
        }

        /// <summary>
        /// Runs frames until the condition holds and returns the seconds that took.
        /// </summary>
        protected static float RunUntil(Func<bool> condition, float maxSeconds = 10f)
        {
            float elapsed = 0f;
            while (!condition())
            {
                Assert.True(elapsed < maxSeconds, "condition not met in time");
                Host.Step(Program.Frame);
                elapsed += Program.Frame;
            }
            return elapsed;
        }

        /// <summary>
        /// A point away from the arena, so that the level's enemies stay out of the way.
        /// </summary>
        protected static Vector3 At(float x, float y, float z) => new Vector3(100 + x, y, z);

        protected static GameObject Body(string name, Vector3 position)
        {
            var body = new GameObject(name);
            body.transform.position = position;
            body.AddComponent<BoxCollider>();
            return body;
        }

        protected static GroundMarker Marker()
        {
            var marker = new GameObject("Marker").AddComponent<GroundMarker>();
            marker.markerX = new GameObject("X").transform;
            marker.markerZHolder = new GameObject("Z").transform;
            marker.markerZ1 = new GameObject("Z1").transform;
            marker.markerZ2 = new GameObject("Z2").transform;
            marker.markerX.parent = marker.markerZ1.parent = marker.markerZ2.parent = marker.markerZHolder.parent = marker.transform;
            return marker;
        }
    }
}
