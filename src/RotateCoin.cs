using UnityEngine;

public class RotateCoin : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Turns 359 degrees every 2 s. setLoopClamp restarts each cycle from the start rotation.
        LeanTween.rotateAround(gameObject, Vector3.up, 359, 2).setLoopClamp();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
