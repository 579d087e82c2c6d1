/*
 * Scores one point when a collider tagged "Player" enters this gate, then removes this component
 * so the gate cannot score again. It saves and shows a new best score the same way CloneTrack
 * does, with a quicker 0.2 s punch on the first label.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
                    
public class ScoreManager : MonoBehaviour
{
	/// <summary>
	/// Separate from CloneTrack.currentScoreVal. Statics survive scene reloads, so Start resets it
	/// for each run.
	/// </summary>
	public static int currentScoreVal = 0;

    /// <summary>
    /// currentScore needs at least 2 entries and bestScore at least 3, since the trigger writes
    /// indices 0 to 1 and 0 to 2.
    /// </summary>
    public Text[] currentScore;
    public int bestScoreVal;
    public Text[] bestScore;

    // Use this for initialization
    void Start()
    {
        currentScoreVal = 0;
        // Loaded once per run and not raised afterwards, so after it is passed each later point
        // writes PlayerPrefs again.
        bestScoreVal = PlayerPrefs.GetInt(Constant.BestScore);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	void OnTriggerEnter(Collider clone)
	{
		if (clone.gameObject.tag == "Player") 
		{
			Debug.Log ("Triggered");
            transform.GetChild(2).gameObject.SetActive(true);
            // Destroy takes effect after the current frame's updates, so the rest of this method
            // still runs.
            Destroy(this);
            currentScoreVal++;

            if (currentScoreVal> bestScoreVal )
            {
                PlayerPrefs.SetInt(Constant.BestScore, currentScoreVal);

                bestScore[0].text = "BEST "+currentScoreVal;
                bestScore[1].text = "BEST SCORE: " + currentScoreVal;
                bestScore[2].text = currentScoreVal.ToString();
            }

            currentScore[0].text = currentScoreVal.ToString();
            LeanTween.scale(currentScore[0].gameObject, new Vector3(2f, 2f, 2f), .2f).setEase(LeanTweenType.punch);
            currentScore[1].text = currentScoreVal.ToString();


        }
	}
}
