/*
 * Loops a vertical bob: it rises 0.27 over 0.5 s, then the coroutine starts the 0.5 s descent and
 * waits 2 s before rising again. Since the descent overlaps the wait, the object rests at the
 * bottom about 1.5 s each cycle. setOnComplete takes the parameterless PauseTween overload.
 */
using UnityEngine;
using System.Collections;

public class MoveYBlocker : MonoBehaviour {


    // Use this for initialization
    void Start () {
        LeanTween.moveLocalY(gameObject, transform.localPosition.y + 0.27f, 0.5f).setOnComplete(PauseTween);
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    void PauseTween()
    {
        StartCoroutine(PauseTween(2f));
    }

    IEnumerator PauseTween(float waitTime)
    {
        LeanTween.moveLocalY(gameObject, transform.localPosition.y - 0.27f, 0.5f);
        yield return new WaitForSeconds(waitTime);
        StartTweenAgain();
    }

    void StartTweenAgain()
    {
        LeanTween.moveLocalY(gameObject, transform.localPosition.y + 0.27f, 0.5f).setOnComplete(PauseTween);
    }
}
