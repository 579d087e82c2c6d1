/*
 * Gathers the string keys the game uses with PlayerPrefs, plus car and egg identifiers, as static
 * fields so other code reads them as Constant.X without an instance. The fields are static strings
 * rather than const, so any code could reassign them, and each reader sees whatever value is set
 * at the time it reads.
 */
using UnityEngine;


public class Constant : MonoBehaviour {

    /// <summary>
	/// Play Prefabs for Score and Points for Coins
    /// </summary>

	public static string BestScore = "best_score";
    public static string CurrentScore = "current_score";
    public static string GamePlayed = "GamePlayed";
    public static string Force = "force";
    public static string Coin = "coin";
    public static string Sound = "sound";
    /// <summary>
    /// GameOver reads the literal "ads" instead of this field; both name the same key only while
    /// this value stays "ads".
    /// </summary>
    public static string Ads = "ads";
    public static string currentcar = "cc";
    public static string currentegg = "ce";

    /// <summary>
    /// Cars Prefabs
    /// </summary>
    public static string c1 = "c1";
    /// <summary>
    /// Car identifiers c1 to c20 each hold exactly their own field name, for example c7 is "c7".
    /// </summary>
    public static string c2 = "c2";
    public static string c3 = "c3";
    public static string c4 = "c4";
    public static string c5 = "c5";
    public static string c6 = "c6";
    public static string c7 = "c7";
    public static string c8 = "c8";
    public static string c9 = "c9";
    public static string c10 = "c10";
    public static string c11 = "c11";
    public static string c12 = "c12";
    public static string c13 = "c13";
    public static string c14 = "c14";
    public static string c15 = "c15";
    public static string c16 = "c16";
    public static string c17 = "c17";
    public static string c18 = "c18";
    public static string c19 = "c19";
    public static string c20 = "c20";

    /// <summary>
    /// Eggs Prefabs
    /// </summary>
    public static string e1 = "e1";
    /// <summary>
    /// Egg identifiers follow the same pattern, e1 holding "e1" through e20 holding "e20".
    /// </summary>
    public static string e2 = "e2";
    public static string e3 = "e3";
    public static string e4 = "e4";
    public static string e5 = "e5";
    public static string e6 = "e6";
    public static string e7 = "e7";
    public static string e8 = "e8";
    public static string e9 = "e9";
    public static string e10 = "e10";
    public static string e11 = "e11";
    public static string e12 = "e12";
    public static string e13 = "e13";
    public static string e14 = "e14";
    public static string e15 = "e15";
    public static string e16 = "e16";
    public static string e17 = "e17";
    public static string e18 = "e18";
    public static string e19 = "e19";
    public static string e20 = "e20";





}
