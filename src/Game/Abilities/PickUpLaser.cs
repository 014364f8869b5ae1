/*
 * Fires a beam from the player's position along the player's facing and damages every Enemy it
 * crosses, every frame, until the duration ends. Each enemy in the beam gets one impact effect,
 * which is kept and moved while that enemy stays hit. Each frame, any effects for enemies no
 * longer hit are destroyed, and all remaining effects are destroyed together with the beam at the
 * end.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Player;
using UnityEngine;
using UnityEngine.VFX;
using VolumetricLines;

namespace Game.Abilities
{
    public class PickUpLaser : MonoBehaviour
    {
        [System.Serializable]
        public class HitPair
        {
            public RaycastHit hit;
            public VisualEffect effect;
        }
        
        public float duration, damage;
        public float maxDist = 100f;
        public LayerMask targetLayers;
        public VolumetricLineBehavior laserEffect;
        /// <summary>
        /// Holds the effect pairs from the previous frame, keyed by the hit transform, so an effect
        /// can be carried over to the next frame.
        /// </summary>
        public List<HitPair> _hits = new();
        public VisualEffect collisionPrefab;

        public void Activate(float duration, float damage)
        {
            this.duration = duration;
            this.damage = damage;
            laserEffect.EndPos = new Vector3(0, 0, maxDist);
            StartCoroutine(CheckHit());
        }

        private IEnumerator CheckHit()
        {
            var timer = 0f;
            while (timer < duration)
            {
                timer += Time.deltaTime;
                var r = Physics.RaycastAll(transform.position, transform.forward, maxDist, targetLayers);

                //draw collision effects
                var newHits = new List<HitPair>();
                foreach (var h in r)
                {
                    if (h.transform.CompareTag("Enemy"))
                    {
                        // Matching is by transform. If the same enemy shows up twice in one frame,
                        // the first hit takes the old entry and the second gets a new effect.
                        var match = _hits.Find(x => x.hit.transform == h.transform);
                        if (match != null)
                        {
                            // Taking the matched entry out of _hits keeps it away from the cleanup
                            // loop below. Only effects for enemies not hit this frame are left
                            // there to be destroyed.
                            _hits.Remove(match);
                            match.hit = h;
                            match.effect.transform.position = h.point;
                            newHits.Add(match);
                        }
                        else
                        {
                            var vfx = Instantiate(collisionPrefab);
                            vfx.transform.position = h.point;
                            vfx.Play();
                            var pair = new HitPair()
                            {
                                hit = h,
                                effect = vfx
                            };
                            newHits.Add(pair);
                        }
                        // The full damage is dealt every frame, not scaled by frame time. For
                        // example, 60 frames in the beam deal 60 × damage.
                        h.transform.GetComponent<HealthSystem>().DealDamage(damage);
                    }
                }
                //destroy collision effects that aren't matched
                while (_hits.Count > 0)
                {
                    Destroy(_hits[0].effect.gameObject);
                    _hits.RemoveAt(0);
                }

                _hits = newHits;
                yield return null;
            }

            foreach (var h in _hits)
                Destroy(h.effect.gameObject);
            Destroy(gameObject);
        }

        /// <summary>
        /// Reapplied every frame so the beam and its raycasts stay on the player's position and
        /// facing.
        /// </summary>
        private void Update()
        {
            transform.position = PlayerEntity.inst.transform.position;
            transform.forward = PlayerEntity.inst.transform.forward;
        }


    }
}
