/*
 * Drives the game's screen flow (main page, in-run display, game over screen and vehicle picker),
 * sliding panels with LeanTween and switching panels when a slide finishes. Completion callbacks
 * chain the screens: OnMainUIClick ends in tweenFinished, RuntimeUIScoreMoveOver in
 * runTimeTweenFinished, and GameOverUIOver in RestartGame, which reloads the scene. The
 * Constant.Sound preference, where 1 means muted, is shared with BGSound and decides the sound
 * icons, the car's engine audio and the click sounds. Start also connects to Google Play services,
 * loads leaderboards and achievements, initialises payments and preloads a rewarded ad, while an
 * "ads" preference of 1 blocks ads and a repeat purchase.
 */
using UnityEngine;
using SA.Common.Pattern;
using SA.Android.App;
using SA.Android.Utilities.JSON;
using System.IO;
using SA.Android.Sharing;
using UnityEngine.UI;

public class AnimateUI : MonoBehaviour {
	/// <summary>
	/// Set in Awake so callbacks and other scripts reach the current scene's instance; each new
	/// instance overwrites it.
	/// </summary>
	public static AnimateUI Instance;

    public GameObject MainPageUI;
	public GameObject RuntimeUI;
	public GameObject GameOverUI;
	public GameObject AccelatorButton;

    public GameObject MainButtons;
    public GameObject MainScore;
    public GameObject Logo;

    public GameObject RunCurrentScore;
    public GameObject BestScore;

    public GameObject GameOverScore;
    public GameObject GameOverButtons;

    public GameObject ChooseCarUI;
    public GameObject MainCamera;
    public GameObject MainCamera2;
    public GameObject ChooseCarButtons;
    public GameObject CarPanel;
    public GameObject WatermalonPanel;

    public GameObject Car;
    public GameObject Watermalon;

    public GameObject SoundON;
    public GameObject SoundOFF;
    /// <summary>
    /// Looked up among the loaded leaderboards; if no board matches, OnLeaderBoardsLoaded returns
    /// without reading a score.
    /// </summary>
    public string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    void Awake()
    {
        Instance = this;
    }

	private void Start()
	{
		// A value of 1 means muted, so the OFF icon is shown; any other value, including 0 for an
		// unset key, counts as sound on.
		if(PlayerPrefs.GetInt(Constant.Sound) == 1)
		{
			SoundON.SetActive(false);
			SoundOFF.SetActive(true);
		}
		else
		{
			SoundON.SetActive(true);
			SoundOFF.SetActive(false);
		}

		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

		if(!GooglePlayConnection.Instance.IsConnected) {
			GooglePlayConnection.Instance.Connect();
		}

		// Leaderboards are requested here only if the connection is already up at this point;
		// otherwise they load when OnLeaderboards runs.
		if(GooglePlayConnection.Instance.IsConnected) {
			GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
			GooglePlayManager.Instance.LoadLeaderBoards();
		}

		GPaymnetManagerExample.init();
		// OnAchivmentsLoaded removes itself after one result, so it is subscribed afresh on each
		// Start.
		GooglePlayManager.ActionAchievementsLoaded += OnAchivmentsLoaded;
		GooglePlayManager.Instance.LoadAchievements();
		AndroidAdMobController.Instance.LoadRewardedVideo();
	}

	private void OnDestroy()
	{
		// Only the connection handler is removed here; the two load handlers unsubscribe
		// themselves when their result arrives.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}

public void OnMainUIClick() {
        // The car's engine audio follows the mute preference as the run begins.
        if(PlayerPrefs.GetInt(Constant.Sound) == 1)
        {
            Car.GetComponent<AudioSource>().enabled = false;
        } else
        {
            Car.GetComponent<AudioSource>().enabled = true;
            Car.GetComponent<AudioSource>().Play();
        }

        //Correct Start position of buttons and score texts

        LeanTween.moveY(MainButtons.GetComponent<RectTransform>(), -645, 0).setEase(LeanTweenType.easeInOutExpo);
        Debug.Log("Main UI callED");

        //Animate buttons and texts moving down
        LeanTween.moveY(MainButtons.GetComponent<RectTransform>(), -1104, 0.8f)
            .setEase(LeanTweenType.easeInOutExpo);

        // Each element is first snapped to its resting spot with a zero-length tween and then slid
        // out over 0.8 s, so the slide looks the same wherever an earlier tween left it.
        LeanTween.moveX(MainScore.GetComponent<RectTransform>(), -4, 0).setEase(LeanTweenType.easeInOutExpo);
		LeanTween.moveX(MainScore.GetComponent<RectTransform>(), -724, 0.8f)
			.setEase(LeanTweenType.easeInOutExpo);

		//Animate Logo Moving Up
		LeanTween.moveY(Logo.GetComponent<RectTransform>(), 555, 0).setEase(LeanTweenType.easeInOutExpo);
		// Only the logo tween carries the completion callback; all three take 0.8 s, so
		// tweenFinished fires as the whole slide ends.
		LeanTween.moveY(Logo.GetComponent<RectTransform>(), 1230, 0.8f)
			.setEase(LeanTweenType.easeInOutExpo).setOnComplete(tweenFinished);
    }

    void Update() {
    }

	public void LogoMoveUp()
	{
	}
	/// <summary>
	/// Reverses OnMainUIClick's slide: logo from y 1230 down to 555, buttons from -1104 up to -645,
	/// score from x -724 back to -4; it switches no panels.
	/// </summary>
	public void LogoMoveDown()
	{
		//Animate Logo Moving Down
		LeanTween.moveY(Logo.GetComponent<RectTransform>(), 1230, 0).setEase(LeanTweenType.easeInOutExpo);
		LeanTween.moveY(Logo.GetComponent<RectTransform>(), 555, 0.8f)
				.setEase(LeanTweenType.easeInOutExpo);

		LeanTween.moveY(MainButtons.GetComponent<RectTransform>(), -1104, 0).setEase(LeanTweenType.easeInOutExpo);
		LeanTween.moveY(MainButtons.GetComponent<RectTransform>(), -645, 0.8f)
			.setEase(LeanTweenType.easeInOutExpo);

		LeanTween.moveX(MainScore.GetComponent<RectTransform>(), -724, 0).setEase(LeanTweenType.easeInOutExpo);
		LeanTween.moveX(MainScore.GetComponent<RectTransform>(), -4, 0.8f)
				.setEase(LeanTweenType.easeInOutExpo);

	}

	/// <summary>
	/// Slides the current and best score texts in from x -724 to -4 just after the in-run panel is
	/// shown.
	/// </summary>
	void RuntimeUIScoreMove()
	{
		LeanTween.moveX(RunCurrentScore.GetComponent<RectTransform>(), -724, 0)
			.setEase(LeanTweenType.easeInOutExpo);
		LeanTween.moveX(RunCurrentScore.GetComponent<RectTransform>(), -4, 0.8f)
				.setEase(LeanTweenType.easeInOutExpo);

		LeanTween.moveX(BestScore.GetComponent<RectTransform>(), -724, 0)
			.setEase(LeanTweenType.easeInOutExpo);
		LeanTween.moveX(BestScore.GetComponent<RectTransform>(), -4, 0.8f)
				.setEase(LeanTweenType.easeInOutExpo);
	}

	/// <summary>
	/// Slides both scores off to x 724; BestScore's tween ends by calling runTimeTweenFinished,
	/// which opens the game over screen.
	/// </summary>
	public void RuntimeUIScoreMoveOver()
	{
		LeanTween.moveX(RunCurrentScore.GetComponent<RectTransform>(), 724, 0.8f)
				.setEase(LeanTweenType.easeInOutExpo);

		LeanTween.moveX(BestScore.GetComponent<RectTransform>(), 724, 0.8f)
				.setEase(LeanTweenType.easeInOutExpo).setOnComplete(runTimeTweenFinished);
	}

    /// <summary>
    /// Runs when the main menu slide ends: hides the main page, shows the in-run panel and gas
    /// button, then brings in the scores.
    /// </summary>
    void tweenFinished()
    {

        Debug.Log("Animate Finished MAIN UI");
        MainPageUI.SetActive(false);
        RuntimeUI.SetActive(true);
		AccelatorButton.SetActive(true);
        RuntimeUIScoreMove();
    }

	void runTimeTweenFinished()
	{
		Instance.RuntimeUI.SetActive(false);
		Instance.GameOverUI.SetActive(true);
		GameOverUIMove();
	}

	/// <summary>
	/// Called when the game over score has slid off. Random.Range with ints excludes the upper
	/// bound, so Theme becomes 0 or 1.
	/// </summary>
	void RestartGame()
	{
		int rand = Random.Range(0, 2);
		PlayerPrefs.SetInt("Theme", rand);
		Application.LoadLevel("TempScene 1");
		// Runs after the load call returns, and the scene switch completes afterwards, so the new
		// run starts with a stored score of 0.
		PlayerPrefs.SetInt(Constant.CurrentScore, 0);
	}

	void GameOverUIMove()
	{
		// Engine audio is cut as soon as the game over panel appears.
		Car.GetComponent<AudioSource>().enabled = false;
        LeanTween.moveX(GameOverScore.GetComponent<RectTransform>(), -724, 0)
			.setEase(LeanTweenType.easeInOutExpo);
		LeanTween.moveX(GameOverScore.GetComponent<RectTransform>(), -4, 0.8f)
				.setEase(LeanTweenType.easeInOutExpo);

		LeanTween.moveY(GameOverButtons.GetComponent<RectTransform>(), -1104, 0)
			.setEase(LeanTweenType.easeInOutExpo);
		LeanTween.moveY(GameOverButtons.GetComponent<RectTransform>(), -645, 0.8f)
				.setEase(LeanTweenType.easeInOutExpo);
	}

	/// <summary>
	/// Plays the click, slides the buttons down to y -1104 and the score off to x 724; the score
	/// tween's completion calls RestartGame.
	/// </summary>
	public void GameOverUIOver()
	{
        BGSound.Instance.BTEffect();
        LeanTween.moveY(GameOverButtons.GetComponent<RectTransform>(), -645, 0)
			.setEase(LeanTweenType.easeInOutExpo);
		LeanTween.moveY(GameOverButtons.GetComponent<RectTransform>(), -1104, 0.8f)
				.setEase(LeanTweenType.easeInOutExpo);

		LeanTween.moveX(GameOverScore.GetComponent<RectTransform>(), 724, 0.8f)
				.setEase(LeanTweenType.easeInOutExpo).setOnComplete(RestartGame);

	}

    /// <summary>
    /// Opens the vehicle picker: makes the car and watermelon kinematic so physics no longer moves
    /// them, sets the watermelon's mass to 100, swaps to the second camera and slides the picker
    /// buttons from y -1104 to -442.
    /// </summary>
    public void OnClickCars()
    {
        BGSound.Instance.BTEffect();
        Car.GetComponent<Rigidbody>().isKinematic = true;
        Watermalon.GetComponent<Rigidbody>().isKinematic = true;
        Watermalon.GetComponent<Rigidbody>().mass = 100;
        MainCamera.SetActive(false);
        MainCamera2.SetActive(true);
        MainPageUI.SetActive(false);
        ChooseCarUI.SetActive(true);


        LeanTween.moveY(ChooseCarButtons.GetComponent<RectTransform>(), -1104, 0)
          .setEase(LeanTweenType.easeInOutExpo);
        LeanTween.moveY(ChooseCarButtons.GetComponent<RectTransform>(), -442, 0.8f)
                .setEase(LeanTweenType.easeInOutExpo);
    }

    /// <summary>
    /// Undoes OnClickCars: physics back on, watermelon mass 900, main camera and main page
    /// restored, with no slide.
    /// </summary>
    public void OnClickHome()
    {
        BGSound.Instance.BTEffect();
        Car.GetComponent<Rigidbody>().isKinematic = false;
        Watermalon.GetComponent<Rigidbody>().isKinematic = false;
        Watermalon.GetComponent<Rigidbody>().mass = 900;
        MainCamera.SetActive(true);
        MainCamera2.SetActive(false);
        MainPageUI.SetActive(true);
        ChooseCarUI.SetActive(false);
    }

	public void StartVideoRewardAd()
	{
        BGSound.Instance.BTEffect();
        // An "ads" value of 1 marks the ad-removal purchase, so such players get no rewarded
        // video.
        if (PlayerPrefs.GetInt("ads") != 1)
        {
            AndroidAdMobController.Instance.ShowRewardedVideo();
        }

    }

    /// <summary>
    /// The two panels are exclusive: showing one hides the other.
    /// </summary>
    public void CarPanelButtonClick()
    {
        BGSound.Instance.BTEffect();
        CarPanel.SetActive(true);
        WatermalonPanel.SetActive(false);
    }

    public void WatermelonPanelButtonClick()
    {
        BGSound.Instance.BTEffect();
        CarPanel.SetActive(false);
        WatermalonPanel.SetActive(true);
    }

	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		
		if(result.IsSuccess) {
			Debug.Log("Connected!");
		} else {
			Debug.Log("Cnnection failed with code: " + result.code.ToString());
		}
		
	}

	void OnLeaderBoardsLoaded(GooglePlayResult result) {
		
		// Unsubscribes before handling, so each subscription serves one load; OnLeaderboards adds
		// it again on every press.
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
		
		if(result.IsSucceeded) {

			if(GooglePlayManager.Instance.GetLeaderBoard(LEADERBOARD_ID) == null) {
				return;
			}

			//Getting Local player score
			GPLeaderBoard board = GooglePlayManager.Instance.GetLeaderBoard(LEADERBOARD_ID);
			// Reads the local player's all-time global score from the matching board.
			long score = board.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).LongScore;

		} else {
			// A failure is shown as a native dialog carrying the service's message.
			AndroidMessage.Create("Leader-Boards Loaded error: ", result.Message);
		}
	}

	
	/// <summary>
	/// When connected, it reloads the leaderboards and opens their screen at once. When not, it
	/// only starts a connection, so a second press is needed to see the boards.
	/// </summary>
	public void OnLeaderboards() {
        
        BGSound.Instance.BTEffect();
        if (GooglePlayConnection.Instance.IsConnected) {
			GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
			GooglePlayManager.Instance.LoadLeaderBoards();

			GooglePlayManager.Instance.ShowLeaderBoardsUI();
		} else {
			GooglePlayConnection.Instance.Connect();
		}
	}

	public void OnShowAchievements() {
        BGSound.Instance.BTEffect();
        GooglePlayManager.Instance.ShowAchievementsUI();
	}

	void OnAchivmentsLoaded(GooglePlayResult result) {

		GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;
		
		if(result.IsSucceeded) {
			Debug.Log("Total Achievements:" + GooglePlayManager.Instance.Achievements.Count.ToString()); 
		} else {
			Debug.Log("Achievements Loaded error: " + result.Message); 
		}
	}

	public void OnInAppPurchase() {
        BGSound.Instance.BTEffect();
        if (PlayerPrefs.GetInt("ads") != 1)
        {
            // Starts the ad-removal purchase through the payment manager that Start initialised.
            AndroidInAppPurchaseManager.Instance.Purchase("com.example.wikedroad");
        } else
        {
            AndroidMessage.Create("Product Purchased", "You have already purchased this item (Remove Ads)");
        }
	}
	
	public void OnLikeButtonClick() {
        BGSound.Instance.BTEffect();
        Application.OpenURL ("https://studio-page.example/");
	}

	public void OnRateButtonClick() {

        BGSound.Instance.BTEffect();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.wikedroad");
	}

    /// <summary>
    /// Toggles the mute preference and swaps the icons; a click plays only when unmuting, since
    /// BTEffect stays silent while the value is 1.
    /// </summary>
    public void OnSoundButtonClick(){

        if (PlayerPrefs.GetInt(Constant.Sound) == 1)
        {
            PlayerPrefs.SetInt(Constant.Sound, 0);
            SoundON.SetActive(true);
            SoundOFF.SetActive(false);
            // Sound is already 0 by now, so BTEffect does play.
            BGSound.Instance.BTEffect();
            
        } else
        {
            PlayerPrefs.SetInt(Constant.Sound, 1);
            SoundON.SetActive(false);
            SoundOFF.SetActive(true);
        }

    }



    
}
