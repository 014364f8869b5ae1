/*
 * Provides the base movement for enemies. SetMovement turns a direction index into a vector, and
 * Start applies the velocity, so SetMovement must come first. The first time the enemy enters a
 * Bounds trigger, it runs the Order or Chaos movement that matches its entity's state. After that,
 * every StateChanged event switches the movement. Leaving Bounds moves the enemy to the mirrored
 * position on the crossed axis, and leaving a DeathZone kills it.
 */
using System;
using Levels;
using UnityEngine;


namespace Game.Enemies.Movement
{
    public abstract class MovementPatternMb : MonoBehaviour
    {
        protected MovementParameters parameters;
        protected Types.EnemyEntity entity;
        protected Vector3 directionVector;
        protected Rigidbody rb;
        /// <summary>
        /// Until the enemy has entered Bounds once, both further Bounds entries and state changes
        /// are ignored, so enemies keep their spawn velocity while they fly in.
        /// </summary>
        private bool _enteredBoundsOnce;

        protected abstract void OrderMovement();

        protected abstract void ChaosMovement();

        /// <summary>
        /// Runs before OnEnable, so entity is already set when OnEnable subscribes to its event.
        /// </summary>
        protected virtual void Awake()
        {
            rb = GetComponent<Rigidbody>();
            entity = GetComponent<Types.EnemyEntity>();
        }

        protected void Start()
        {
            rb.velocity = directionVector * parameters.speed;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (_enteredBoundsOnce) return;
            if (other.CompareTag("Bounds"))
            {
                Debug.Log("Entered bounds once");
                _enteredBoundsOnce = true;
                switch (entity.state)
                {
                    case GameEntity.State.Chaos:
                        ChaosMovement();
                        break;
                    case GameEntity.State.Order:
                        OrderMovement();
                        break;
                    default:
                        Debug.LogError("Unexpected state detected in enemy " + this);
                        break;
                }
            }
        }

        private void OnTriggerExit(Collider other)
        {
            Debug.Log("OnTriggerExit");
            if (other.CompareTag("Bounds"))
            {

                // Exits in the first two seconds after the level loads are ignored.
                if (Time.timeSinceLevelLoad <= 2f)
                {
                    // dirty hackfix to prevent a newly spawned enemy to immediately trigger bounce
                    return;
                }
                var pos = transform.position;
                var x = pos.x;
                var z = pos.z;

                Debug.Log("Position: " + pos);
                Debug.Log("Min bounds: " + other.bounds.min);
                Debug.Log("Max bounds: " + other.bounds.max);

                // The position on a crossed axis is negated through the world origin. For example,
                // x 12 against a max of 10 becomes -12, which is the opposite edge when the bounds
                // box is centered on the origin.
                if (pos.x > other.bounds.max.x || pos.x < other.bounds.min.x)
                {
                    x = -1f * x;
                }

                if (pos.z > other.bounds.max.z || pos.z < other.bounds.min.z)
                {
                    z = -1f * z;
                }

                transform.position = new Vector3(x, pos.y, z);
            }
            else if (other.CompareTag("DeathZone"))
            {
                // Assumes the enemy has a HealthSystem.
                GetComponent<HealthSystem>().Die();
            }
        }

        public void SetMovement(MovementParameters parameters)
        {
            this.parameters = parameters;
            directionVector = DirectionVector(parameters.direction);
        }

        private void OnEnable()
        {
            entity.StateChanged += OnStateChanged;
        }

        private void OnDisable()
        {
            entity.StateChanged -= OnStateChanged;
        }

        public void OnStateChanged(object sender, EventArgs args)
        {
            if (_enteredBoundsOnce)
            {
                // Assumes the entity always raises this event with StateEventArgs.
                var state = ((StateEventArgs) args).state;
                Debug.Log("OnStateChanged");
                switch (state)
                {
                    case GameEntity.State.Chaos:
                        ChaosMovement();
                        break;
                    case GameEntity.State.Order:
                        OrderMovement();
                        break;
                    default:
                        Debug.LogError("Unexpected state detected in enemy " + this);
                        break;
                }
            }
        }

        /// <summary>
        /// The index counts 45° steps starting from a yaw of 180. For example, 0 gives (0,0,-1), 1
        /// gives about (-0.71,0,-0.71), and 2 gives (-1,0,0).
        /// </summary>
        protected Vector3 DirectionVector(int direction)
        {
            var dir = 180f + 45f * direction;

            return Quaternion.Euler(0, dir, 0) * Vector3.forward;
        }
    }
}
