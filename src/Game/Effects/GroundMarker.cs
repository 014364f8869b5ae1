/*
 * Draws a growing ground marker for an attack. The marker is built from a crossbar and two side
 * pieces held under a holder. Initialize stores the settings and a callback. Activate shows the
 * pieces and starts growth in Update, where the marker turns toward its target and grows the x
 * and/or z scale according to scaleMode. Once the mode's target is reached, Update turns active
 * off and calls the callback once. Deactivate hides the marker and returns it to its base size and
 * positions.
 */
using System;
using UnityEngine;


namespace Game.Effects
{
    public class GroundMarker : MonoBehaviour
    {
        /// <summary>
        /// The current growth, starting at 1 per axis. ResetMarker returns it to one.
        /// </summary>
        [SerializeField] private Vector3 currentScale = Vector3.one;
        /// <summary>
        /// Base local positions of the crossbar and of the right side piece. The left side piece
        /// mirrors that x.
        /// </summary>
        public Vector3 markerXbase = new (0, 0, 0.875f), markerZbase = new (.375f, 0, .5f);
        [SerializeField] private GroundMarkerSettings _settings;
        public Transform markerX, markerZ1, markerZ2, markerZHolder;
        public bool active = false;
        Action<GroundMarker> callback;
    
        public void Initialize(Action<GroundMarker> callback, GroundMarkerSettings settings)
        {
            this.callback = callback;
            this._settings = settings;
        }

        public void Activate()
        {
            markerX.gameObject.SetActive(true);
            markerZHolder.gameObject.SetActive(true);
            active = true;
        }

        public void Deactivate()
        {
            // active is cleared before the reset, so Update does nothing with the marker while it
            // is hidden.
            active = false;
            ResetMarker();
            markerX.gameObject.SetActive(false);
            markerZHolder.gameObject.SetActive(false);
        }
    
        public void ResetMarker()
        {
            currentScale = Vector3.one;
            markerZHolder.localScale = Vector3.one;
            markerX.localScale = new Vector3(1f, markerX.localScale.y, markerX.localScale.z);
        
            //move children back to base positions
            markerZ1.localPosition = new Vector3(-1f*markerZbase.x, markerZbase.y, markerZbase.z);
            markerZ2.localPosition = markerZbase;
            markerX.localPosition = markerXbase;
        }
    
        void Update()
        {
            if(active)
            {
                if (_settings.rotateTowardsTarget)
                {
                    var targetDir = (_settings.target.position - transform.position).normalized;
                    // Lerp moves a fraction dt × rotationSpeed of the way toward the target each
                    // frame, and the fraction is capped at 1. For example, rotationSpeed 5 at dt
                    // 0.02 covers 10% of the remaining angle per frame.
                    transform.forward = Vector3.Lerp(transform.forward, targetDir,
                        Time.deltaTime * _settings.rotationSpeed);
                }
                switch (_settings.scaleMode)
                {
                    case ScaleMode.x:
                        ScaleX();
                        // Growth starts at 1. If the target is 1 or less, this is true on the
                        // first active frame and the callback fires right away.
                        if (currentScale.x >= _settings.targetScale.x)
                        {
                            // active is set to false before the callback, so the callback runs
                            // only once and can safely call Deactivate or Activate again.
                            active = false;
                            callback(this);
                        }
                        break;
                    case ScaleMode.z:
                        ScaleZ();
                        if (currentScale.z >= _settings.targetScale.z)
                        {
                            active = false;
                            callback(this);
                        }
                        break;
                    // The two axes grow in order: z starts only after x reaches its target.
                    // Completion is judged on z alone.
                    case ScaleMode.xz:
                        ScaleX();
                        if (currentScale.x >= _settings.targetScale.x)
                        {
                            ScaleZ();
                        }
                        
                        if (currentScale.z >= _settings.targetScale.z)
                        {
                            active = false;
                            callback(this);
                        }
                        break;
                    case ScaleMode.zx:
                        ScaleZ();
                        if (currentScale.z >= _settings.targetScale.z)
                        {
                            ScaleX();
                        }
                        if (currentScale.x >= _settings.targetScale.x)
                        {
                            active = false;
                            callback(this);
                        }
                        break;
                    case ScaleMode.both:
                        ScaleX();
                        ScaleZ();
                        
                        // Both axes grow together, and the marker completes only when both have
                        // reached their targets.
                        if (currentScale.x >= _settings.targetScale.x && currentScale.z >= _settings.targetScale.z)
                        {
                            active = false;
                            callback(this);
                        }
                        break;
                }
            }
        }
    
        /// <summary>
        /// Widens the crossbar and pushes the two side pieces outward by half of the extra width.
        /// For example, with base x 0.375 and currentScale.x 3, the pieces move to x = ±1.375.
        /// </summary>
        private void ScaleX()
        {
            // The last step can go past the target. After that the check stops any further growth.
            if (currentScale.x < _settings.targetScale.x)
            {
                currentScale.x += Time.deltaTime * _settings.scaleSpeed.x;
                var scale = markerX.localScale;
                scale.x = currentScale.x;
                markerX.localScale = scale;
                var basePos = markerZbase;
                basePos.x += (currentScale.x-1f)/2;
                markerZ2.localPosition = basePos;
                basePos.x *= -1f;
                markerZ1.localPosition = basePos;
            }
        }

        /// <summary>
        /// Stretches the holder along z and moves the crossbar so it sits at the far end. For
        /// example, with currentScale.z 5 and a crossbar y scale of 0.25, the crossbar goes to z
        /// 4.875.
        /// </summary>
        private void ScaleZ()
        {
            if (currentScale.z < _settings.targetScale.z)
            {
                currentScale.z += Time.deltaTime * _settings.scaleSpeed.z;
                var scale = markerZHolder.localScale;
                scale.z = currentScale.z;
                markerZHolder.localScale = scale;

                var basePos = markerX.localPosition;
                basePos.z = currentScale.z - (markerX.localScale.y/2);
                markerX.localPosition = basePos;
            }
        }
        /// <summary>
        /// The order of this enum sets the default: a settings struct with no scaleMode given uses
        /// both.
        /// </summary>
        public enum ScaleMode
        {
            both, x, z, xz, zx
        };
        [Serializable]
        public struct GroundMarkerSettings
        {
            public bool rotateTowardsTarget;
            public Transform target;
            public float rotationSpeed;
            public ScaleMode scaleMode;
            public Vector3 targetScale;
            public Vector3 scaleSpeed;
        };
    }
}
