/*
 * Holds types shared by abilities: spawn settings that pair a prefab with a distance from the
 * shooter, and hit-layer values that abilities cast to int and assign as GameObject layers.
 */
using UnityEngine;

namespace Game.Abilities
{
    public static class AbilityUtility
    {
        [System.Serializable]
        public struct InstantiateSettings
        {
            public float distanceToShooter;
            public GameObject prefab;
        }

        public enum HitLayer
        {
            PlayerBlocked = 9,
            PlayerUnblocked = 10,
            EnemyBlocked = 11,
            EnemyUnblocked = 12,
            AllBlocked = 13,
            AllUnblocked = 14,
            Invincible = 15
        }
    }
}
