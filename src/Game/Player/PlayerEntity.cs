/*
 * Holds the single player instance and its parts: Awake claims the static slot, caches the health,
 * controller and collider, and records the start position that ResetAll returns to, while the
 * collision switches turn that collider on and off.
 */
using UnityEngine;

namespace Game.Player
{
    public class PlayerEntity : MonoBehaviour
    {
        public static PlayerEntity inst;

        public HealthSystem healthSystem;
        public PlayerController playerController;
        private Collider _collider;
        private Vector3 _startPosition;

        private void Awake()
        {
            if (inst == null)
            {
                inst = this;
            }
            else if (inst != this)
            {
                Destroy(gameObject);
                // The duplicate returns before caching, so its fields stay null.
                return;
            }
            healthSystem = GetComponent<HealthSystem>();
            playerController = GetComponent<PlayerController>();
            _collider = GetComponent<Collider>();
            _startPosition = transform.position;
        }

        public void DisableCollisions()
        {
            _collider.enabled = false;
        }

        public void EnableCollisions()
        {
            _collider.enabled = true;
        }

        /// <summary>
        /// Back to full health at the start position.
        /// </summary>
        public void ResetAll()
        {
            healthSystem.health = healthSystem.maxHealth;
            // Only health and position change; the collider and input switches are left as they
            // are.
            transform.position = _startPosition;
        }
    }
}
