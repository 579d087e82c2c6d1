/*
 * Plays one randomly chosen clip from extinguishSounds on spawn; the array must not be empty.
 */
using UnityEngine;


namespace UnityStandardAssets.Effects
{
    public class SmokeParticles : MonoBehaviour
    {
		public AudioClip[] extinguishSounds;


        private void Start()
        {
			var source = GetComponent<AudioSource>();
			source.clip = extinguishSounds[Random.Range(0, extinguishSounds.Length)];
			source.Play();
		}
    }
}
