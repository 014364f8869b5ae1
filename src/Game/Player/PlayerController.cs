/*
 * Reads the two axes every frame into the player's velocity; DisableInput halts both the reading
 * and the motion until EnableInput is called.
 */
using UnityEngine;

namespace Game.Player
{
    /// <summary>
    /// Moves the player from the "Horizontal" and "Vertical" axes and faces where it moves.
    /// </summary>
    public class PlayerController : MonoBehaviour
    {
        public float speed = 5f;
        private Rigidbody _rb;
        private bool _inputEnabled = true;

        private void Awake()
        {
            _rb = GetComponent<Rigidbody>();
        }

        private void Update()
        {
            if (!_inputEnabled)
            {
                return;
            }
            var move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            // Axes in -1..1 give up to 5 units a second per axis; the vector isn't normalised, so
            // full input on both axes gives about 7.07.
            _rb.velocity = move * speed;
            // Skipped at zero input so the player keeps its last facing instead of being given a
            // zero forward vector.
            if (move != Vector3.zero)
            {
                transform.forward = move;
            }
        }

        public void DisableInput()
        {
            _inputEnabled = false;
            _rb.velocity = Vector3.zero;
        }

        public void EnableInput()
        {
            _inputEnabled = true;
        }
    }
}
