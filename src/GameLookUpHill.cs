/*
 * Sets the renderer's main texture from the saved Theme and toggles the optional stones object to
 * match: theme 0 shows ThemeBlue with stones visible, any other value shows ThemeOrange with
 * stones hidden.
 */
using UnityEngine;

public class GameLookUpHill : MonoBehaviour {

    public Texture ThemeBlue, ThemeOrange;
    public GameObject stones;

    private bool check = false;

	// Use this for initialization
	void Start () {
        int theme = PlayerPrefs.GetInt("Theme");
        if (theme == 0)
        {
            GetComponent<Renderer>().material.mainTexture = ThemeBlue;

            // check is set after the first pass, so the stones are toggled at most once per
            // component.
            if (!check)
            {
                // stones is optional; when unassigned, only the texture changes.
                if (stones != null)
                {
                    stones.SetActive(true);
                }
                check = true;
                
                
                
            }
            
            
        }
        else
        {
            GetComponent<Renderer>().material.mainTexture = ThemeOrange;

            if (!check)
            {
                if (stones != null)
                {
                    stones.SetActive(false);
                }
                check = true;
            }
        }
    }

    void Update()
    {
        
    }
}
