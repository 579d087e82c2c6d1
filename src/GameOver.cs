/*
 * Runs the game-over sequence the first time this object enters a trigger tagged "Ramp". It
 * captures the screen and submits the saved best score to the leaderboard. It stops the camera
 * follow, moves the score UI, hides the accelerator and shows a banner unless ads are off.
 * ShareButtonClick later shares that captured image, and GameOverClose repeats the UI steps
 * without the capture or latch.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SA.Common.Pattern;

public class GameOver : MonoBehaviour {



	private bool TriggerOnce = false;
	public AnimateUI aui;
	private Texture2D screenTexture;
    public GameObject car;

	
		
		
	// Use this for initialization
	void Start ()
    {
		
		
		
	}
		
	// Update is called once per frame
	void Update ()
    {
		
		
	}

	void OnTriggerEnter(Collider clone)
    {
		// Water is checked inside this latch too, so once the ramp has ended the game, water no
		// longer turns gravity off.
		if (!TriggerOnce)
		{
			if (clone.gameObject.tag == "Ramp")
			{
				Debug.Log ("Triggered");


                
                // Sized to the whole screen; ReadPixels copies from the currently active render
                // target, and Apply uploads the pixels so the texture can be used.
                screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);

                
                
                screenTexture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
				screenTexture.Apply ();

                // Submits the saved best score, not this run's score. OnScoreSubmited reports the result.
                GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;
                GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_BEST_SCORE", (long)PlayerPrefs.GetInt(Constant.BestScore), string.Empty);

				SmoothFollow.Instance.check = false;
				aui.RuntimeUIScoreMoveOver ();
				aui.AccelatorButton.SetActive (false);
				TriggerOnce = true;

                // The "ads" key reads 0 when unset, so the banner shows unless it was explicitly
                // stored as 1.
                if (PlayerPrefs.GetInt("ads") != 1)
                {
                    AndroidAdMobBannerInterstitial.Instance.ShowBanner();
                }
                
               
			}

            if (clone.gameObject.tag == "Water")
            {
                GetComponent<Rigidbody>().useGravity = false;
            }
		}
	}

    public void ShareButtonClick()
    {
        BGSound.Instance.BTEffect();
        // screenTexture stays null until the ramp trigger, so sharing before a game over does
        // nothing beyond the button sound.
        if (screenTexture != null)
        {
            AndroidSocialGate.StartShareIntent("Share", "Can you beat my score? My best score is " + PlayerPrefs.GetInt(Constant.BestScore).ToString() + " Download it now https://games.example/download", screenTexture, string.Empty);
        }
        
    }

    private void OnScoreSubmited(GP_LeaderboardResult result) {
        // Unsubscribed on first callback so each subscription made at game over logs one result.
        GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;

		string board = result.Leaderboard.Id;
		string msg =  result.Message;

		Debug.Log("Score Submit Result for leaderboard " + board + " :" +  msg);
	}
	
	public void GameOverClose()
	{
		SmoothFollow.Instance.check = false;
		aui.RuntimeUIScoreMoveOver ();
		aui.AccelatorButton.SetActive (false);
        if (PlayerPrefs.GetInt("ads") != 1)
        {
            AndroidAdMobBannerInterstitial.Instance.ShowBanner();
        }

    }
}
