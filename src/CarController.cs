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
	/// Without a tap, speed resets to 1 every physics step. Holding gas adds 0.007 per step.
	/// </summary>
	void FixedUpdate() {

		if (tap) {
			xspeep += power;
		}
		if (!tap) {
			xspeep = 1;
		}
	}

	void Update() {
		// Speed falls to 97% each rendered frame, so 1 becomes about 0.94 after two frames.
		xspeep *= friction;
		transform.Translate (Vector3.forward*xspeep);
	}
		
	public  void onGas() {
		tap = true;
	}

	public void onBreak() {
		tap = false;
	}
}
