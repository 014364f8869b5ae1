/*
 * Keeps a shield centered on a followed transform and destroys it when that transform is gone.
 * When activeTime is positive, it is also destroyed after that many seconds. SetShield sets the
 * layer on the shield's own object and must run before Start for the timer to apply.
 */
using System.Collections;
using UnityEngine;


namespace Game.Abilities
{
    public class FullShield : MonoBehaviour
    {
        [System.Serializable]
        public struct ShieldSettings
        {
            public float radius;
            public float activeTime;
        }

        private Transform _followTransform;
        private ShieldSettings _settings;

        private void Start()
        {
            StartCoroutine(DestroyShield());
        }

        private void Update()
        {
            if (_followTransform != null)
            {
                transform.position = _followTransform.position;
            }
            else
            {
                // The follow target is null or destroyed, so the shield is removed right away,
                // even if its active time has not run out.
                Destroy(gameObject);
            }
        }
        
        private IEnumerator DestroyShield()
        {
            if (_settings.activeTime > 0)
            {
                yield return new WaitForSeconds(_settings.activeTime);
                Destroy(gameObject);
            }
        }

        public void SetShield(ShieldSettings settings, Transform followTransform, int layer)
        {
            _settings = settings;
            _followTransform = followTransform;
            gameObject.layer = layer;
        }
    }
}
