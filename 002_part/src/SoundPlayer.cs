/*
 * Plays or stops one randomly chosen AudioSource, delayTime seconds after being triggered.
 * ActionStart always arms the trigger, StartSuccessAction arms it only when bSuccessAction is
 * true, and StartFailAction only when it is false. Each of the three restarts the TimeCheck
 * coroutine. That coroutine checks the flag every frame and, once it is set, waits, calls
 * ActionPlay once and clears the flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SoundPlayer : MonoBehaviour
{
	public bool bSuccessAction = true;
	public bool bPlayMode = true;
	public float delayTime = 0;
	bool bActionStart = false;
	public AudioSource[] sound_Actions;
	
	public virtual new void Start()
	{
		bActionStart = false;
	}
	
	public virtual new void ResetData()
	{
		bActionStart = false;
	}
	
	public virtual new void Update()
	{
	}

	public virtual new IEnumerator TimeCheck()
	{
		while(true){
			if( bActionStart == true ){
				yield return new WaitForSeconds(delayTime);
				ActionPlay();
				bActionStart = false;
			}
			yield return null;
		}
	}
	
	public virtual new void StartSuccessAction()
	{
		if( bSuccessAction == true )
			bActionStart = true;
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual new void StartFailAction()
	{
		if( bSuccessAction == false )
			bActionStart = true;
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual new void ActionStart()
	{
		bActionStart = true;
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual new void ActionPlay()
	{
		// Integer Random.Range excludes its upper bound, so the index lies between 0 and Length
		// minus 1.
		int index = Random.Range(0,sound_Actions.Length);
		
		if( bPlayMode == true )
			sound_Actions[index].Play();
		else
			sound_Actions[index].Stop();
	}

	public virtual new void Main()
	{
	}
}
