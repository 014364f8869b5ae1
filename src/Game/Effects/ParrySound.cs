/*
 * Plays its clip through the shared audio manager whenever a collider tagged Parry enters this
 * object's trigger.
 */
using UnityEngine;

namespace Game.Effects
{
    public class ParrySound : MonoBehaviour
    {
        [SerializeField] private AudioClip clip;
        
        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Parry"))
            {
                AudioManager.instance.PlaySfx(clip);
            }
        }
    }
}
