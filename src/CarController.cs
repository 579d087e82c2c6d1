using UnityEngine;

public class CarController : MonoBehaviour {
	private float xspeep = 0.0f;

	private bool right = false;
	private bool left = false;

	private float power = 0.007f;
	private float friction = 0.97f;
	private float maxTorque = 50;


	private bool tap = false;

	/// <summary>
	/// Without a tap the car stands: speed resets to 0 every physics step. Holding gas adds 0.007 per step.
	/// </summary>
	void FixedUpdate() {

		if (tap) {
			xspeep += power;
		}
		if (!tap) {
			xspeep = 0;
		}
	}

	void Update() {
		// Speed falls to 97% and the car moves by it once per physics step's worth of frame time,
		// so it covers the same ground at any frame rate.
		float steps = Time.deltaTime / Time.fixedDeltaTime;
		xspeep *= Mathf.Pow (friction, steps);
		transform.Translate (Vector3.forward*xspeep*steps);
	}
		
	public  void onGas() {
		tap = true;
	}

	public void onBreak() {
		tap = false;
	}
}
