/*
 * A serializable record for one group of enemies in a wave; Scenes.MakePack fills it, leaving
 * enemySize at one unit and packOffset at zero.
 */
using System;
using UnityEngine;

namespace Levels
{
    [Serializable]
    public class Pack
    {
        public enum SpawningPattern { box, rectangle, sphere, circle, cross, twolines }

        public SpawningPattern spawningPattern;
        public Transform prefab;
        public int packSize;
        public Vector3 enemySize = Vector3.one;
        public Vector3 packOffset;
        /// <summary>
        /// Steps of 45 degrees.
        /// </summary>
        public int direction;
        public MovementPattern movementPattern;
    }
}
