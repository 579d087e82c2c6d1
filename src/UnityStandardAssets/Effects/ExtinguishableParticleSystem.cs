/*
 * Caches the child particle systems at Start; Extinguish turns off their emission, leaving live
 * particles to fade out.
 */
using UnityEngine;


namespace UnityStandardAssets.Effects
{
    public class ExtinguishableParticleSystem : MonoBehaviour
    {
        public float multiplier = 1;

        private ParticleSystem[] m_Systems;


        private void Start()
        {
            m_Systems = GetComponentsInChildren<ParticleSystem>();
        }


        /// <summary>
        /// Must run after Start, which fills m_Systems.
        /// </summary>
        public void Extinguish()
        {
            foreach (ParticleSystem system in m_Systems)
            {
                ParticleSystem.EmissionModule emission = system.emission;
                emission.enabled = false;
            }
        }
    }
}
