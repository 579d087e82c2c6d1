/*
 * While gas is held and squared speed stays under 300, about 17.3 units per second, each physics
 * step pushes wRL along world +X. The force is motor_max, or 1.5 times that when the body's X
 * angle is between 305 and 315.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public WheelCollider RL, RR, LR, LL;
    public Rigidbody wRL;
    public float motor_max = 10;
    private float forward;
    private float motor;
    private float speed;
    private bool tap = false;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        speed = GetComponent<Rigidbody>().velocity.sqrMagnitude;

        if (tap == true && speed < 300)
        {
            forward = 1;

            if (forward > 0)
            {
                // eulerAngles are reported from 0 to 360, so this window is a tilt of -55 to -45
                // degrees. With motor_max 10 the push is 15 instead of 10.
                if (transform.eulerAngles.x > 305 && transform.eulerAngles.x < 315)
                {
                    wRL.AddForce(Vector3.right * forward * motor_max * 1.5f, ForceMode.Force);
                }
                else
                {
                    wRL.AddForce(Vector3.right * forward * motor_max, ForceMode.Force);
                }
                
            }
        }

    }

    void Update ()
    {
       
    }

    public void onGas ()
    {
        tap = true;
    }

    public void onBreak ()
    {
        tap = false;
    }
}
