using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

namespace Levels
{
    [CreateAssetMenu(fileName = "New Level Data", menuName = "Custom/Level")]
    public class Level : ScriptableObject
    {
        ///<summary> seconds to serve as delay before spawning new wave. If zero, use general delay</summary>
        public float waveDelay = 5f;
        /// <summary>
        /// Waves run in list order; LevelManager indexes them by currentWave, starting at zero.
        /// </summary>
        public List<Wave> waves = new List<Wave>();
        public List<Transform> levelObjects = new List<Transform>();
    }
}
