using Game.Enemies.Types;
using Game.Player;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Health that starts at maxHealth. Damage that takes it to zero or below calls Die once.
    /// </summary>
    public class HealthSystem : MonoBehaviour
    {
        public float maxHealth = 100f;
        public float health;

        private void Awake()
        {
            health = maxHealth;
        }

        public void DealDamage(float damage)
        {
            // Only the hit that crosses zero dies, so later hits on a dying object do nothing.
            var wasAlive = health > 0;
            health -= damage;
            if (wasAlive && health <= 0)
            {
                Die();
            }
        }

        /// <summary>
        /// The player's death ends the level lost; an enemy is reported to the level and destroyed.
        /// </summary>
        public void Die()
        {
            if (GetComponent<PlayerEntity>() != null)
            {
                Levels.LevelManager.inst.EndLevel(false);
                return;
            }

            var enemy = GetComponent<EnemyEntity>();
            if (enemy != null)
            {
                Levels.LevelManager.inst.EnemyDestroyed(enemy);
            }
            Destroy(gameObject);
        }
    }
}
