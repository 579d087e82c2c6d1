/*
 * Drives the car from the gas and brake buttons: while tap is set, each physics step pushes the
 * body forward through grounded axles, capped by a squared-speed limit, and raises the engine
 * sound's pitch. Coins collected by trigger are saved to PlayerPrefs at once and the label is
 * refreshed from PlayerPrefs every frame. Water lifts the car in two tweens and then freezes its
 * rigidbody. CountGamePlaayed stores the play count, which Start shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Collections.Generic;             
using System.Timers;
using UnityEngine.UI;

public class SimpleCarController : MonoBehaviour
{
    public List<AxleInfo> axleInfos; // the information about each individual axle
    public float maxMotorTorque; // maximum torque the motor can apply to wheel
    public float maxSteeringAngle; // maximum steer angle the wheel can have
    public Rigidbody CarRigidbody;
    public Camera MainCam;
    public bool tap;
    private bool onforce = false;
    public Text gamePlayed;
    private int gamePlayedVal;

    private float topSpeed = 150f;
    public float camCurrentZPosition = 26f;
    private float currentSpeed;
    private float speed;

    private int coins = 0;

    public GameObject particle;

    public Text coinsText;

    void Awake()
    {
        // Particles are stopped both here and in Start, so they stay off until PlayParticle runs.
        particle.GetComponent<ParticleSystem>().Stop();
        particle.GetComponent<ParticleSystem>().enableEmission = false;
    }

    public void Start()
    {
        particle.GetComponent<ParticleSystem>().Stop();
        particle.GetComponent<ParticleSystem>().enableEmission = false;
        // Speeds the whole game by 1.5, including physics steps, Invoke delays and WaitForSeconds,
        // which all use scaled time.
        Time.timeScale = 1.5f;
        gamePlayedVal = PlayerPrefs.GetInt(Constant.GamePlayed);
        gamePlayed.text = "GAMES PLAYED: " + gamePlayedVal;

        coins = PlayerPrefs.GetInt(Constant.Coin);
        coinsText.text = coins.ToString();
    }

    void PlayParticle()
    {
        particle.GetComponent<ParticleSystem>().Play();
        particle.GetComponent<ParticleSystem>().enableEmission = true;
    }

    public void FixedUpdate()
    {
        // Squared speed, so topSpeed 150 is about 12.2 units per second and the 10 to 15 particle
        // window is about 3.2 to 3.9.
        speed = CarRigidbody.velocity.sqrMagnitude;

        float motor = maxMotorTorque * 1f;

        if (tap == true)
        {
            if (GetComponent<AudioSource>().pitch < 3f)
            {
                // Time.deltaTime inside FixedUpdate is the fixed step, so pitch climbs about 0.5
                // per second and can overshoot 3 by one step.
                GetComponent<AudioSource>().pitch += 0.5f * Time.deltaTime;
            }

            // The impulse is applied once per axle with both wheels grounded, so two such axles
            // give 4000 per step; at or above topSpeed each gives 1000 backwards instead.
            foreach (AxleInfo axleInfo in axleInfos)
            {
                if (axleInfo.leftWheel != null && axleInfo.rightWheel != null)
                {
                    if (axleInfo.leftWheel.isGrounded && axleInfo.rightWheel.isGrounded)
                    {
                        // onforce is set by onGas and cleared here, so one press starts the
                        // particles at most once, after 1 s of scaled time.
                        if (onforce == true && speed > 10 && speed < 15)
                        {
                            print("Particle Called");
                            Invoke("PlayParticle", 1f);
                            onforce = false;
                        }

                        if (speed < topSpeed)
                        {
                            CarRigidbody.AddRelativeForce(Vector3.forward * 2000f, ForceMode.Impulse);
                        }
                        else
                        {
                            CarRigidbody.AddRelativeForce(-Vector3.forward * 1000f, ForceMode.Impulse);
                        }
                    }
                }

            }
        }

        if (tap == false)
        {
            if (GetComponent<AudioSource>().pitch > 1f)
            {
                GetComponent<AudioSource>().pitch -= 0.8f * Time.deltaTime;
            }
        }
    }

    void Update()
    {
        // Reading PlayerPrefs every frame keeps the label and the in-memory count in step with any
        // change stored elsewhere.
        coins = PlayerPrefs.GetInt(Constant.Coin);
        coinsText.text = coins.ToString();
    }

    public void onGas()
    {
        tap = true;
        onforce = true;
    }

    void OnTriggerEnter(Collider clone)
    {
        if (clone.gameObject.tag == "Coin")
        {
            BGSound.Instance.CoinEffect();
            print("Coin Triggered");
            coins++;
            PlayerPrefs.SetInt(Constant.Coin, coins);
            Destroy(clone.gameObject);
        }

        if (clone.gameObject.tag == "Temp")
        {
            // The hit object becomes non-kinematic after 0.5 s, so it starts to fall, and is
            // removed 2.5 s after the hit.
            StartCoroutine(setKinematic(clone.gameObject));
            Destroy(clone.gameObject, 2.5f);
           

        }

        if(clone.gameObject.tag == "Water")
        {
            // Rises to local Y 2.77 over 2 s, then to 4.77 over 1.5 s, after which the rigidbody
            // is frozen with gravity off.
            LeanTween.moveLocalY(gameObject, 2.77f, 2f).setOnComplete(OnCompleteWater);
        }


    }

    void OnCompleteWater()
    {
        LeanTween.moveLocalY(gameObject, 4.77f, 1.5f).setOnComplete(OnCompleteWater2);
    }

    void OnCompleteWater2()
    {
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;
    }

    IEnumerator setKinematic(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        obj.GetComponent<Rigidbody>().isKinematic = false;
    }

    public void onBreak()
    {
        tap = false;
    }

    public void CountGamePlaayed()
    {
        // Reads the stored count before adding one, so the increment builds on the saved total;
        // the label set in Start is not refreshed here.
        gamePlayedVal = PlayerPrefs.GetInt(Constant.GamePlayed);
        gamePlayedVal++;
        PlayerPrefs.SetInt(Constant.GamePlayed, gamePlayedVal);
    }
}
