/*
 * Spawns and removes level pieces and keeps score, all from trigger entries on this object's
 * collider. Each spawn tag places a new copy further along negative X by lowering its own running
 * offset. Each destroy tag removes the piece that carries it, so the level keeps extending ahead
 * while old pieces go. The static currentScoreVal is reset in Start and raised on each ScoreUpper
 * gate. Whenever it passes the best score loaded in Start, the new value is stored in PlayerPrefs
 * and shown, and achievements unlock through GooglePlayManager at set scores.
 */
using System;
using UnityEngine;
using SA.Common.Pattern;
using UnityEngine.UI;

public class CloneTrack : MonoBehaviour {

    private bool alreadyCollide = false;
    public GameObject[] track;
    /// <summary>
    /// Static, so it outlives scene reloads; Start sets it back to 0 for each run.
    /// </summary>
    public static int currentScoreVal = 0;
    public GameObject ScoreUp;

    public GameObject Hill;
    public GameObject Stone;

    private float snowValue = 0;
    public GameObject Snow;

    public Text[] currentScore;
    public int bestScoreVal;
    public Text[] bestScore;
    /// <summary>
    /// X offset of the last ramp; starting at 10, the first spawned ramp lands at 10 - 40 = -30,
    /// the next at -70.
    /// </summary>
    private float val = 10f;

    /// <summary>
    /// Count of ramps spawned this run, written on each new ramp's NextScore label starting from 1.
    /// </summary>
    private int plus = 0;
    private float scoreVal = -40f;

    /// <summary>
    /// Running X offsets: hills are 400 apart (first at 20 - 400 = -380), stones 53 apart (first at
    /// -6.9 - 53 = -59.9), snow 11440 apart (first at -11440).
    /// </summary>
    private float hillValue = 20f;
    private float stoneValue = -6.9f;

    // Use this for initialization
    void Start()
    {
        currentScoreVal = 0;
        bestScoreVal = PlayerPrefs.GetInt(Constant.BestScore);
        bestScore[0].text = "BEST "+bestScoreVal;
        bestScore[1].text = "BEST SCORE: "+ bestScoreVal;
        bestScore[2].text = bestScoreVal.ToString();
    }

    void OnTriggerEnter(Collider clone)
    {
        if(clone.gameObject.tag == "RampClone")
        {
            // Disabled first so the same ramp trigger cannot spawn a second ramp if it is entered
            // again.
            clone.gameObject.GetComponent<Collider>().enabled = false;
            val -= 40f;
            // The integer overload of Range excludes the upper bound, so any index from 0 to
            // track.Length - 1 can be picked.
            int selected = UnityEngine.Random.Range(0, track.Length);
            GameObject car = (GameObject)Instantiate(track[selected], new Vector3(val, 0.04328127f, 5), Quaternion.identity);

            car.transform.Find("Snow01").GetComponent<Renderer>().material.SetColor("_CarColor", new Color(1, 0.96f, 0.83f, 1));
            // Yields 1 to 99, so values 1 to 49, that is 49 of the 99, switch the coin on.
            int RandomVal = UnityEngine.Random.Range(1, 100);
            plus++;
            car.transform.Find("DistancePolePart01").Find("NextScore").GetComponent<TextMesh>().text = plus.ToString();
            if (car.transform.Find("Coin") != null)
            {
                if (RandomVal < 50)
                {
                    car.transform.Find("Coin").gameObject.SetActive(true);
                    LeanTween.rotateAround(car.transform.Find("Coin").gameObject, Vector3.up, 359, 2).setLoopClamp();
                }
                else
                {
                    car.transform.Find("Coin").gameObject.SetActive(false);
                }

            }

            // Spawned ramps are grouped under the object tagged RampRoot, looked up again on each
            // spawn.
            car.transform.parent = GameObject.FindGameObjectWithTag("RampRoot").transform;
        }

        if(clone.gameObject.tag == "RampDestroy")
        {
            // This destroy trigger is a direct child of the ramp, while the hill, stone and snow
            // triggers sit two levels down, so those remove the grandparent. The snow's own
            // material copy, made when the ramp spawned, goes with it.
            Destroy(clone.gameObject.transform.parent.Find("Snow01").GetComponent<Renderer>().material);
            Destroy(clone.gameObject.transform.parent.gameObject);
        }

        if(clone.gameObject.tag == "HillDestroy")
        {
            print("Hill Destory");
            Destroy(clone.gameObject.transform.parent.parent.gameObject);
        }

        if (clone.gameObject.tag == "Hill")
        {
            hillValue -= 400f;
            GameObject car = (GameObject)Instantiate(Hill,new Vector3(hillValue,34.5f,-455),Quaternion.identity);
        }

        if (clone.gameObject.tag == "StoneClone")
        {
            stoneValue -= 53f;
            // The stone copies the rotation of the trigger that spawned it, as the snow piece does
            // below.
            GameObject car = (GameObject)Instantiate(Stone, new Vector3(stoneValue, 1.3f, 12.5f), clone.gameObject.transform.rotation);
        }

        if(clone.gameObject.tag == "StoneDestroy")
        {
            print("Snow Destory");
            Destroy(clone.gameObject.transform.parent.parent.gameObject);
        }

        if (clone.gameObject.tag == "SnowClone")
        {

            snowValue -= 11440f;
            GameObject car = (GameObject)Instantiate(Snow, new Vector3(snowValue, 0f, -29f), clone.gameObject.transform.rotation);
        }
        
        if(clone.gameObject.tag == "SnowDestroy")
        {
            print("Snow Destory");
            Destroy(clone.gameObject.transform.parent.parent.gameObject);
        }

        if (clone.gameObject.tag == "ScoreUpper")
        {
            BGSound.Instance.ScoreEffect();
            // Disabling the gate's collider makes each ScoreUpper count once; its third child is
            // then shown.
            clone.gameObject.GetComponent<Collider>().enabled = false;
            clone.gameObject.transform.GetChild(2).gameObject.SetActive(true);
            currentScoreVal++;


            // Compared against the best score read in Start, which is not raised here, so once it
            // is beaten every later point rewrites PlayerPrefs.
            if (currentScoreVal > bestScoreVal)
            {
                PlayerPrefs.SetInt(Constant.BestScore, currentScoreVal);

                bestScore[0].text = "BEST "+currentScoreVal;
                bestScore[1].text = "BEST SCORE: " + currentScoreVal;
                bestScore[2].text = currentScoreVal.ToString();
            }

            currentScore[0].text = currentScoreVal.ToString();
            LeanTween.scale(currentScore[0].gameObject, new Vector3(2f, 2f, 2f), .6f).setEase(LeanTweenType.punch);
            currentScore[1].text = currentScoreVal.ToString();

            // Equality checks fire once per milestone, since the score rises by exactly one per
            // gate.
            if (currentScoreVal == 10)
            {
                GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_SCORE_10");
            }
            else if (currentScoreVal == 20)
            {
                GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_SCORE_20");
            }
            else if (currentScoreVal == 30)
            {
                GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_SCORE_30");
            }
            else if (currentScoreVal == 40)
            {
                GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_SCORE_40");
            }
            else if (currentScoreVal == 50)
            {
                GooglePlayManager.Instance.UnlockAchievementById("ACHIEVEMENT_ID_SCORE_50");
            }
        }


    }
}
