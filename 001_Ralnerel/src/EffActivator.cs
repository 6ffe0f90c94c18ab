/*
 * Turns on each object in ActiveEff in order, waiting a random time between minDelay and maxDelay
 * after each one; it runs on Start when isStart is set, or through ActionStart.
 */
using UnityEngine;
using System.Collections;

public class EffActivator : MonoBehaviour 
{
    public GameObject[] ActiveEff;
    public float minDelay;
    public float maxDelay;
    public bool isStart;

	// Use this for initialization
	void Start () 
    {
	    if(isStart)
        {
            ActionStart();
        }
	}
	
    void ActionStart()
    {
        StartCoroutine(Scheduler_Eff());
    }

    IEnumerator Scheduler_Eff()
    {
        for(int i = 0; i < ActiveEff.Length; i++)
        {
            ActiveEff[i].SetActive(true);
            float rndDelay = Random.Range(minDelay, maxDelay);
            yield return new WaitForSeconds(rndDelay);
        }
    }
}
