/*
 * Moves an enemy in a straight line or a random walk, depending on the mode chosen by the base
 * class. Order mode stops the random walk and keeps a constant velocity along the enemy's set
 * direction. Chaos mode starts a loop that picks a new direction and then waits a random interval
 * before choosing again.
 */
using System.Collections;
using UnityEngine;


namespace Game.Enemies.Movement
{
    public class LineMovement : MovementPatternMb
    {
        private Vector3 _spawnPosition;

        protected override void OrderMovement()
        {
            Debug.Log("Order Movement");
            // Ends any running ChaosDiceRoll, so switching from chaos to order stops the random
            // direction changes.
            StopAllCoroutines();
            rb.velocity = directionVector * parameters.speed;
        }
        
        private IEnumerator OutOfBoundsCheck()
        {
            while (true)
            {
                yield return new WaitForSeconds(1f);
                var delta = transform.position - _spawnPosition;
                if (delta.magnitude > 20f)
                {
                    transform.position = _spawnPosition;
                }
            }
        }

        protected override void ChaosMovement()
        {
            Debug.Log("ChaosMovement");
            StopAllCoroutines();
            StartCoroutine(ChaosDiceRoll());
        }

        private IEnumerator ChaosDiceRoll()
        {
            while (true)
            {
                // The integer Random.Range excludes its upper bound, so this picks one of the
                // eight directions 0 to 7.
                var newDir = DirectionVector(Random.Range(0, 8));
                rb.velocity = newDir * parameters.speed;

                // Picks a whole number of seconds from 1 to 6 for how long to keep the new
                // heading.
                var diceRoll = Random.Range(1, 7);
                yield return new WaitForSeconds(diceRoll);
            }
        }
    }
}
