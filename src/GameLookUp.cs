/*
 * Swaps in a themed texture by matching names. Theme 0 scans ThemeBlue and any other value scans
 * ThemeOrange. Each texture whose name appears in the material name is assigned, so if several
 * match, the last one in the array wins.
 */
using System;
using UnityEngine;

public class GameLookUp : MonoBehaviour {

    public Texture[] ThemeBlue;
    public Texture[] ThemeOrange;

    // Use this for initialization
    void Start () {
        int theme = PlayerPrefs.GetInt("Theme");

        if (theme == 0)
        {
            foreach(Texture t in ThemeBlue)
            {
                // Contains rather than equality lets a per-renderer copy named like "Road
                // (Instance)" still match a texture named Road.
                if (GetComponent<Renderer>().material.name.Contains(t.name))
                {
                    GetComponent<Renderer>().material.mainTexture = t;
                }
            }
            
        }
        else
        {
            foreach(Texture t in ThemeOrange)
            {
                if (GetComponent<Renderer>().material.name.Contains(t.name))
                {
                    GetComponent<Renderer>().material.mainTexture = t;
                }
            }
        }
	}

    void Update()
    {
       
    }
}
