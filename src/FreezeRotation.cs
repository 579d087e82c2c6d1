using UnityEngine;


public class FreezeRotation : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

    void FixedUpdate ()
    {
        // Reapplied every physics step, so the Y angle stays at 90 and Z at 0 whatever physics
        // does, while X keeps its angle.
        transform.rotation = Quaternion.Euler(transform.eulerAngles.x, 90, 0);
    }

}
