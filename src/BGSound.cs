/*
 * Keeps the click, score and coin audio sources in one instance that survives scene loads, reached
 * through BGSound.Instance. Each effect plays only while the Constant.Sound preference is not 1,
 * the muted value AnimateUI writes.
 */
using UnityEngine;

public class BGSound : MonoBehaviour
{

    public AudioSource BTSound;
    public AudioSource ScoreSound;
    public AudioSource CoinSound;
    private static BGSound instance = null;

    // Game Instance Singleton
    public static BGSound Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        // A copy that arrives with a reloaded scene destroys itself, so the first instance and its
        // audio sources stay.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    }

    public void BTEffect()
    {
        if (PlayerPrefs.GetInt(Constant.Sound) != 1)
        {
            BTSound.Play();
        }
    }

    public void CoinEffect()
    {
        if (PlayerPrefs.GetInt(Constant.Sound) != 1)
        {
            CoinSound.Play();
        }
    }

    public void ScoreEffect()
    {
        if (PlayerPrefs.GetInt(Constant.Sound) != 1)
        {
            ScoreSound.Play();
        }
    }

}
