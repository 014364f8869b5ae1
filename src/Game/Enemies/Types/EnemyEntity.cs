/*
 * Starts an enemy moving: InitiateMovement writes the pack's direction into the enemy's
 * parameters, adds the component for the chosen pattern and hands it those parameters.
 */
using Game.Enemies.Movement;
using Levels;
using UnityEngine;

namespace Game.Enemies.Types
{
    public class EnemyEntity : GameEntity
    {
        /// <summary>
        /// Speed is set on the prefab; the direction comes from the pack.
        /// </summary>
        public MovementParameters movementParameters;

        public void InitiateMovement(MovementPattern movementPattern, int direction)
        {
            movementParameters.direction = direction;
            MovementPatternMb movement;
            switch (movementPattern)
            {
                case MovementPattern.Line:
                    movement = gameObject.AddComponent<LineMovement>();
                    break;
                // Any pattern but Line logs an error and leaves the enemy without a movement
                // component.
                default:
                    Debug.LogError("Movement Pattern not implemented! The enemy will not move!");
                    return;
            }
            movement.SetMovement(movementParameters);
        }
    }
}
