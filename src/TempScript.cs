using UnityEngine;

public class TempScript : MonoBehaviour {

    public float thrust;
    public Rigidbody rb;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // Pushes along the facing direction for every physics step Up Arrow is held.
            rb.AddForce(transform.forward* thrust);
        }
	}
}
