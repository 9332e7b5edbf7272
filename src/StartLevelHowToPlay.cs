/*
 * Shows the how-to-play hint object when the level starts and hides it again after timeCount
 * seconds, through a coroutine started from Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartLevelHowToPlay : MonoBehaviour
{
    public GameObject howToPlayObject;

    public float timeCount;

    // Start is called before the first frame update
    void Start()
    {
    StartCoroutine(StartHowToPlayCount());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Play how to pplay count - on game
    private IEnumerator StartHowToPlayCount()
    {
        howToPlayObject.SetActive(true);
        // WaitForSeconds uses scaled time, so the hint stays up longer if Time.timeScale is
        // lowered.
        yield return new WaitForSeconds(timeCount);
        howToPlayObject.SetActive(false);
    }
}
