/*
 * Moves a bullet in a straight line along its local up axis, plays a sound when it spawns, and
 * destroys it after a fixed lifetime or on its first trigger contact. The spawner must call
 * SetBullet before the bullet's first frame, because Start reads the speed from it and the
 * assigned layer decides what the bullet can touch. A bullet that hits a Shield deals its damage
 * to the shooter instead. Anything else, except ClearProjectiles, takes the damage itself.
 */
using System.Collections;
using Game.Player;
using UnityEngine;


namespace Game.Abilities
{
    public class BasicBullet : MonoBehaviour
    {
        [SerializeField] private float lifetime = 2f;

        private BulletSettings _settings;
        private Rigidbody _rb;
        private HealthSystem _shooter;
        
        [SerializeField] private AudioClip clip;

        /// <summary>
        /// Runs after SetBullet in the normal spawn flow, so _settings.speed is already set here.
        /// Without that call the speed is 0 and the bullet stays in place until its lifetime ends.
        /// </summary>
        private void Start()
        {
            _rb = GetComponent<Rigidbody>();
            _rb.velocity = transform.up * _settings.speed;
            AudioManager.instance.PlaySfx(clip);   
            StartCoroutine(DestroyBullet());
        }

        private IEnumerator DestroyBullet()
        {
            yield return new WaitForSeconds(lifetime);
            _Destroy();
        }

        /// <summary>
        /// The bullet is destroyed on every trigger contact, whichever branch runs.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Shield"))
            {
                if (_shooter != null)
                {
                    _shooter.DealDamage(_settings.damage);
                }
            }
            else if (!other.CompareTag("ClearProjectiles"))
            {
                // Assumes any collider the bullet's layer can reach, other than Shield and
                // ClearProjectiles, has a HealthSystem.
                other.GetComponent<HealthSystem>().DealDamage(_settings.damage);
            }
            _Destroy();
        }

        /// <summary>
        /// Removes the bullet from the level's enemy projectile list first, so that list never
        /// keeps a destroyed transform.
        /// </summary>
        public void _Destroy()
        {
            if (Levels.LevelManager.inst.enemyProjectiles.Contains(transform))
            {
                Levels.LevelManager.inst.enemyProjectiles.Remove(transform);
            }

            Destroy(gameObject);
        }

        public void SetBullet(BulletSettings settings, HealthSystem shooter)
        {
            _settings = settings;
            _shooter = shooter;
            gameObject.layer = (int) settings.hitLayer;
        }

        /// <summary>
        /// Turns a flat direction into a rotation that is tilted 90° on x, with the yaw carried on
        /// z. For example, (1,0,0) gives an angle of 90, and because x &gt; 0 it is negated, giving
        /// (90, 0, -90).
        /// </summary>
        public static Vector3 DirectionToEuler(Vector3 direction)
        {
            return new Vector3(90, 0,
                Vector3.Angle(Vector3.forward, direction) * (direction.x > 0 ? -1 : 1));
        }

        [System.Serializable]
        public struct BulletSettings
        {
            public float speed;
            public int damage;
            public AbilityUtility.HitLayer hitLayer;
        }
    }
}
