using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // this script is for demonstration purposes, and simply multiplies
        // the size, speed, and lifetiem of the particle system by a given value.

        public float multiplier = 1;


        private void Start()
        {
            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem system in systems)
            {
                system.startSize *= multiplier;
                system.startSpeed *= multiplier;
                // Lifetime scales by the midpoint of multiplier and 1. Multiplier 3 gives 2x, and
                // 0.5 gives 0.75x.
                system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);
                // Clear and replay so the new start values apply from the first particle.
                system.Clear();
                system.Play();
            }
        }
    }
}
