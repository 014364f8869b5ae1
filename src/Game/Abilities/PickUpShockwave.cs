/*
 * Plays a one-time expanding shockwave. Trigger sets the particle size and lifetime, then grows a
 * capsule trigger over the same duration. Every Enemy the edge of the capsule reaches takes the
 * damage once, on entry, and the object destroys itself when the growth is done.
 */
using System.Collections;
using UnityEngine;


namespace Game.Abilities
{
    public class PickUpShockwave : MonoBehaviour
    {
        public float scale;
        public float duration;
        public int damage;
        public ParticleSystem ps;
        private bool triggered = false;

        public void Trigger(float scale, float duration, int damage)
        {
            // Later calls are ignored, so the settings and the coroutine are applied only once.
            if (triggered)
            {
                return;
            }
            triggered = true;
            this.scale = scale;
            this.duration = duration;
            this.damage = damage;
            var main = ps.main;
            main.startSize = scale;
            main.startLifetime = duration;
            main.duration = duration;
            ps.Play();
            StartCoroutine(Step());
        }

        private IEnumerator Step()
        {
            var timer = 0f;
            //lerp between 0 and scale
            var capsule = GetComponent<CapsuleCollider>();
            while (timer <= duration)
            {
                timer += Time.deltaTime;
                // The radius grows in a straight line up to scale/2, so the diameter matches the
                // particle start size. For example, with scale 10 and duration 2, the radius is
                // 2.5 at timer 1.
                capsule.radius = scale * (timer/duration)/2f;
                yield return null;
            }
            Destroy(gameObject);
        }

        private void OnTriggerEnter(Collider other)
        {
            Debug.Log("HIT " + other.name);
            // Only colliders tagged Enemy take damage. Other contacts are only logged.
            if (other.CompareTag("Enemy"))
            {
                Debug.Log("SHOCKWAVE HIT ENEMY");
                other.GetComponent<HealthSystem>().DealDamage(damage);
            }
        }
    }
}
