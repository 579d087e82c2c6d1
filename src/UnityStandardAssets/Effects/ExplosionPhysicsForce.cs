/*
 * Pushes each rigidbody within 10 × multiplier of this object away with one impulse, one frame
 * after spawn, scaling radius, force and lift by the ParticleSystemMultiplier on the same object.
 */
using System.Collections.Generic;
using UnityEngine;


namespace UnityStandardAssets.Effects
{
    public class ExplosionPhysicsForce : MonoBehaviour
    {
        public float explosionForce = 4;            // the overall force of an explosion (good ranges are about 5-10 for small, 10-20 for big)

		private System.Collections.IEnumerator Start()
		{
            yield return null;

		    float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;

			float r = 10*multiplier;
		    var cols = Physics.OverlapSphere(transform.position, r);
			var rigidbodies = new List<Rigidbody>();
			foreach (var col in cols)
			{
				// A body with several colliders is listed once, so it gets one push.
				if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
				{
					rigidbodies.Add(col.attachedRigidbody);
				}
			}
			foreach (var rb in rigidbodies)
			{
				// With multiplier 2 and the default force 4: radius 20, impulse 8, upwards
				// modifier 2.
				rb.AddExplosionForce(explosionForce*multiplier, transform.position, r, 1*multiplier, ForceMode.Impulse);
			}
		}
    }
}
