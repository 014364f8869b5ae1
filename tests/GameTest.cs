using System;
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
    }
}
