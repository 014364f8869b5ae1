/*
 * Keeps a shield positioned in front of a followed transform, at a set distance along the shield's
 * own forward. Because the offset follows that forward, each yaw step from RotateShield also
 * swings the shield around the target. The shield is destroyed when the target disappears, or
 * after activeTime seconds when activeTime is positive. SetShield must run before Start, since
 * both coroutines read the settings.
 */
using System.Collections;
using UnityEngine;


namespace Game.Abilities
{
    public class BasicShield : MonoBehaviour
    {
        [System.Serializable]
        public struct ShieldSettings
        {
            public float rotationDegree;
            public float rotationTimer;
            public float distance;
            public float activeTime;
        }

        private Transform _followTransform;
        private ShieldSettings _settings;

        private void Start()
        {
            StartCoroutine(RotateShield());
            StartCoroutine(DestroyShield());
        }

        private void Update()
        {
            if (_followTransform != null)
            {
                // The offset uses the shield's current forward, so this line together with
                // RotateShield makes the shield orbit in steps.
                transform.position = _followTransform.position + transform.forward * _settings.distance;
            }
            else
            {
                _Destroy();
            }
        }

        private IEnumerator RotateShield()
        {
            // When rotationTimer is 0 or less, the loop never runs and the shield keeps its
            // initial facing.
            while (_settings.rotationTimer > 0)
            {
                yield return new WaitForSeconds(_settings.rotationTimer);
                var euler = transform.rotation.eulerAngles;
                // The yaw wraps at 360. For example, 300 + 90 gives 390 % 360 = 30.
                transform.rotation = Quaternion.Euler(euler.x,
                    (euler.y + _settings.rotationDegree) % 360, euler.z);
            }
        }

        private IEnumerator DestroyShield()
        {
            // When activeTime is 0 or less, the shield lasts until its follow target is gone.
            if (_settings.activeTime > 0)
            {
                yield return new WaitForSeconds(_settings.activeTime);
                _Destroy();
            }
        }

        private void _Destroy()
        {
            if (Levels.LevelManager.inst.enemyProjectiles.Contains(transform))
            {
                Levels.LevelManager.inst.enemyProjectiles.Remove(transform);
            }

            Destroy(gameObject);
        }

        public void SetShield(ShieldSettings settings, Transform followTransform, int layer)
        {
            _settings = settings;
            _followTransform = followTransform;
            // The layer is put on the first child, not on the root, so that child's collider
            // decides what the shield interacts with.
            transform.GetChild(0).gameObject.layer = layer;
        }

        /// <summary>
        /// Converts a flat direction into a yaw-only rotation whose sign follows x. For example,
        /// (1,0,0) gives (0, 90, 0), and (-1,0,0) gives (0, -90, 0).
        /// </summary>
        public static Vector3 DirectionToEuler(Vector3 direction)
        {
            return new Vector3(0,
                Vector3.Angle(Vector3.forward, direction) * (direction.x > 0 ? 1 : -1), 0);
        }
    }
}
