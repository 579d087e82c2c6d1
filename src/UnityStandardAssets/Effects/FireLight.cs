/*
 * Makes a fire light flicker: each frame Perlin noise sets its intensity to about 0 to 2 and
 * shifts it up to about half a unit per axis around one unit above its parent, until Extinguish
 * stops the updates and turns the light off.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class FireLight : MonoBehaviour
    {
        private float m_Rnd;
		private Light m_Light;
		private bool m_Burning = true;

        private void Start()
        {
            // A random offset into the noise keeps several lights from flickering in step.
            m_Rnd = Random.value * 100;
			m_Light = GetComponent<Light>();
        }


        private void Update()
        {
			if (m_Burning)
			{
				m_Light.intensity = 2*Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1 + Time.time*1);
				float mul = Mathf.PerlinNoise(m_Rnd+Time.time*2, m_Rnd+1 + Time.time*2)-0.5f;
				float mul2 = Mathf.PerlinNoise(m_Rnd+2+Time.time*2, m_Rnd+3 + Time.time*2) - 0.5f;
				float mul3 = Mathf.PerlinNoise(m_Rnd +4+ Time.time*2, m_Rnd+5 + Time.time*2) - 0.5f;
				transform.localPosition = Vector3.up + new Vector3(mul, mul2, mul3)*1;
			}
        }

		public void Extinguish()
		{
			m_Burning = false;
			m_Light.enabled = false;
		}
    }
}
