/*
 * At start, picks the renderer's main texture from the saved "Theme" preference: 0, which is also
 * what an unset key reads as, gives ThemeBlue, and any other value gives ThemeOrange.
 */
using UnityEngine;

public class DownMaterialChange : MonoBehaviour {

    public Texture ThemeBlue, ThemeOrange;

	// Use this for initialization
	void Start () {
        int theme = PlayerPrefs.GetInt("Theme");
        Debug.Log(theme);
        if (theme == 0)
        {
            GetComponent<Renderer>().material.mainTexture = ThemeBlue;
        }
        else
        {
            GetComponent<Renderer>().material.mainTexture = ThemeOrange;
        }
	}

    void Update ()
    {

    }


}
