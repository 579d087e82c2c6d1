/*
 * Tints this renderer's "_CarColor" shader property from the saved Theme: white for theme 0 or an
 * unset key, the fixed colour (0.76, 0.68, 0) otherwise.
 */
using UnityEngine;

using UnityEngine.UI;

public class GameLookSnow : MonoBehaviour {




    // Use this for initialization
    void Start () {

        int theme = PlayerPrefs.GetInt("Theme");
        Debug.Log(theme);
        if (theme == 0)
        {
            GetComponent<Renderer>().material.SetColor("_CarColor", Color.white);
        }
        else
        {
            GetComponent<Renderer>().material.SetColor("_CarColor", new Color(0.76f, 0.68f, 0f, 1));
        }

    }
}
