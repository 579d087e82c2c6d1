/*
 * Keeps the camera on the target while check is true; GameOver sets it false through the static
 * Instance, which Awake assigns. Each frame the camera is smooth-damped so the target sits at
 * viewport point (0.25, 0.45). Its Z is then pushed back by the distance between its height and
 * CurrentCameraPosition and capped below 60.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class SmoothFollow : MonoBehaviour
{
    

    public Transform target;
    public AnimateUI aui;
    private Camera cam;
    public static SmoothFollow Instance;
    public GameObject ChooseCar;

    public float dampTime = 0.15f;
    

    private Vector3 velocity = Vector3.zero;
    public float CurrentCameraPosition = 10.35f;
    public float CurrentCameraPositionzZ = 44.63f;
    public float CurrentCameraPositionX = -9.33f;
    public bool check = true;

    void Awake ()
    {
        // Each Awake overwrites Instance, so with several copies the last one to wake is the one
        // others reach.
        Instance = this;
    }

   
    // Use this for initialization
    void Start ()
    {
        SA.AndroidNative.Firebase.Analytics.Init();


        cam = GetComponent<Camera> ();
		aui.LogoMoveDown ();
    }



    // Update is called once per frame
    void Update ()
    {

		if (check) 
		{
			if (target) {
                Vector3 point = cam.WorldToViewportPoint (target.position);
				// The viewport point at the target's own depth gives the world spot where the
				// target should appear; moving by the difference puts it there.
				Vector3 delta = target.position - cam.ViewportToWorldPoint (new Vector3 (0.25f, 0.45f, point.z));
				Vector3 destination = transform.position + delta;
				transform.position = Vector3.SmoothDamp (transform.position, destination, ref velocity, dampTime);
			}


            
            
            if (transform.position.y > CurrentCameraPosition)
            {
                if (transform.position.z < 60)
                {
                    // For example y = 12.35 gives 44.63 + 2 = 46.63; the branch below gives the
                    // same 46.63 for y = 8.35, so Z grows with distance from the base height
                    // either way.
                    float newZ = CurrentCameraPositionzZ + (transform.position.y - CurrentCameraPosition);
                    transform.position = new Vector3(transform.position.x, transform.position.y, newZ);
                }
                
            }

            if (transform.position.y < CurrentCameraPosition)
            {
                if (transform.position.z < 60f)
                {
                    float newZ = CurrentCameraPositionzZ + (CurrentCameraPosition - transform.position.y);
                    transform.position = new Vector3(transform.position.x, transform.position.y, newZ);
                }
            }
            
            
            // Values above 60 are set to 59.9, so on the next frame the z < 60 checks apply again.
            if (transform.position.z > 60)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, 59.9f);
            }
        }
        
  
    }
}
