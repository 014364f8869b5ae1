/*
 * Spawns a damaging trigger area that lasts for a set duration and deals its damage once to each
 * collider that enters it. SetExplosion must run before the first frame, because the assigned
 * layer controls what can enter and the coroutine reads the duration.
 */
using System.Collections;
using UnityEngine;


namespace Game.Abilities
{
    public class Explosion : MonoBehaviour
    {
        [System.Serializable]
        public struct ExplosionSettings
        {
            public float duration;
            public int damage;
            public AbilityUtility.HitLayer hitLayer;
        }

        private ExplosionSettings _settings;
        private HealthSystem _shooter;

        private void Start()
        {
            StartCoroutine(SetDuration());
        }

        private IEnumerator SetDuration()
        {
            var lifetime = 0f;
            // The do-while waits at least one frame even when the duration is 0. It then waits
            // until the elapsed time goes past the duration.
            do
            {
                yield return null;
                lifetime += Time.deltaTime;
            } while (lifetime <= _settings.duration);

            Destroy(gameObject);
        }

        public void SetExplosion(ExplosionSettings settings, HealthSystem shooter)
        {
            _shooter = shooter;
            _settings = settings;
            gameObject.layer = (int) settings.hitLayer;
        }

        private void OnTriggerEnter(Collider other)
        {
            // Assumes every collider that can enter, given the explosion's layer, has a
            // HealthSystem.
            other.GetComponent<HealthSystem>().DealDamage(_settings.damage);
        }
    }
}
