/*
 * Keeps a single pick-up manager in a static slot and, on Clear, destroys every object that
 * carries a PickUpLaser or PickUpShockwave.
 */
using Game.Abilities;
using UnityEngine;

namespace Game
{
    public class PickUpManager : MonoBehaviour
    {
        public static PickUpManager inst;

        private void Awake()
        {
            if (inst == null)
            {
                inst = this;
            }
            else if (inst != this)
            {
                // No DontDestroyOnLoad is called, so the kept instance lives only as long as its
                // scene.
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Removes the live pick-up abilities.
        /// </summary>
        public void Clear()
        {
            foreach (var laser in FindObjectsOfType<PickUpLaser>())
            {
                // The whole object goes, not just the ability component.
                Destroy(laser.gameObject);
            }
            foreach (var shockwave in FindObjectsOfType<PickUpShockwave>())
            {
                Destroy(shockwave.gameObject);
            }
        }
    }
}
