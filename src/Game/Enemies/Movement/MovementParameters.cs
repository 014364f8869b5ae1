/*
 * Holds the direction index, counted in 45-degree steps, and the speed for an enemy's movement.
 */
using System;
using UnityEngine;


namespace Game.Enemies.Movement
{
    [Serializable]
    public struct MovementParameters
    {
        [HideInInspector] public int direction;
        public float speed;
    }
}
