/*
 * Drives an enemy laser through a set of states. Initialize sets up a ground marker and gives it
 * _FireCallback. Fire shows the marker, which is the charging state. When the marker finishes
 * growing, it calls back, and the laser aims along the marker's forward and runs _FireHelper.
 * _FireHelper first extends the beam while damaging the player, then shrinks the beam from its
 * start, and finally calls StopFiring to reset everything to inactive.
 */
using System.Collections;
using Game.Effects;
using Game.Player;
using UnityEngine;
using VolumetricLines;

namespace Game.Abilities
{
    public class BasicLaser : MonoBehaviour
    {
        [System.Serializable]
        public struct LaserSettings
        {
            //up time
            public float speed;
            public float rotationSpeed;
            public float dps;
            public AbilityUtility.HitLayer hitLayer;
            public float duration;
            public float width;
            public float length;
            //down time
            public float downtime;
            public float decaySpeed;
        }
        public enum LaserState {inactive, charging, active, ending};
        public LaserState state;
        private LaserSettings _settings;
        public VolumetricLines.VolumetricLineBehavior _laserEffect;
        private HealthSystem _shooter;
        private GroundMarker _marker;

        public LayerMask targetLayers;

        public LaserSettings GetSettings()
        {
            return _settings;
        }

        public void Initialize(LaserSettings settings, HealthSystem shooter, GroundMarker marker)
        {
            // Reinitializing while the laser is firing stops the running coroutine and resets the
            // marker and beam before the new settings are applied.
            if (state != LaserState.inactive)
            {
                StopFiring();
            }
            _settings = settings;
            _shooter = shooter;
            gameObject.layer = (int) settings.hitLayer;
            Debug.Log(_laserEffect);
            _laserEffect.LineWidth = _settings.width;
            _marker = marker;
            // The marker turns toward the player while it grows to the beam's width and length.
            // Its scaleMode is left at the default, both.
            var markerSettings = new GroundMarker.GroundMarkerSettings
            {
                rotateTowardsTarget = true,
                target = PlayerEntity.inst.transform,
                rotationSpeed = _settings.rotationSpeed,
                targetScale = new Vector3(_settings.width, 1, _settings.length),
                scaleSpeed = new Vector3(_settings.speed, 0, _settings.speed)
            };
            _marker.Initialize(_FireCallback, markerSettings);
        }

        public void Fire()
        {
            state = LaserState.charging;
            _marker.gameObject.SetActive(true);
            _marker.Activate();
            
        }

        /// <summary>
        /// Called by the marker once it reaches its target scale. The beam then takes the marker's
        /// final facing, so it fires where the marker pointed.
        /// </summary>
        private void _FireCallback(GroundMarker gm)
        {
            gm.Deactivate();
            gm.gameObject.SetActive(false);
            state = LaserState.active;
            transform.forward = gm.transform.forward;
            StartCoroutine(_FireHelper());
        }

        private IEnumerator _FireHelper()
        {
            Debug.Log("Beginning firing!");
            // The beam tip advances by speed × deltaTime until it reaches length, and the last
            // step can go past it. For example, with speed 10 at 60 fps the tip moves about 0.17
            // per frame and reaches length 5 in about 30 frames.
            var timer = _settings.duration;
            var dist = 0f;
            while (timer > 0)
            {
                if (dist < _settings.length)
                {
                    dist += Time.deltaTime * _settings.speed;
                }

                _laserEffect.EndPos = new Vector3(0, 0, dist);
                timer -= Time.deltaTime;
                //raycast
                var r = Physics.RaycastAll(transform.position, transform.forward, dist, targetLayers);
                foreach (var h in r)
                {
                    if (h.transform == PlayerEntity.inst.transform)
                    {
                        // Damage is scaled by frame time. For example, dps 20 at deltaTime 0.02
                        // deals 0.4 per frame, which is 20 per second.
                        PlayerEntity.inst.healthSystem.DealDamage(_settings.dps*Time.deltaTime);
                    }
                    
                }
                yield return null;
            }
            Debug.Log("Ending firing!");
            state = LaserState.ending;
            // In the decay phase dist tracks the start point instead of the tip. The beam vanishes
            // once the start reaches length.
            dist = 0f;
            while (dist < _settings.length)
            {
                dist += Time.deltaTime * _settings.decaySpeed;
                _laserEffect.StartPos = new Vector3(0, 0, dist);
                yield return null;
            }
            Debug.Log("Decay ended!");
            StopFiring();
        }

        public void StopFiring()
        {
            // Stops _FireHelper if it is still running, so a StopFiring call from outside cuts the
            // beam off immediately.
            StopAllCoroutines();
            _marker.Deactivate();
            _laserEffect.StartPos = _laserEffect.EndPos = Vector3.zero;
            state = LaserState.inactive;
        }
        
        private void OnTriggerEnter(Collider other)
        {
            Debug.Log(name + " triggered with " + other.name);
        }
    }
}
