/*
 * After delayTime, ActionStart plays one random audio source or all of them; with bPlayMode false
 * it stops all of them instead.
 */
using UnityEngine;
using System.Collections;

public class Play_sound_random_129_C2 : MonoBehaviour
{
	public bool bPlayMode = true;
	
	public float delayTime;
	
	public bool bRandom = true;
	
	public AudioSource[] sound_Action;
	
	public virtual void Start (){
	}
	
	public virtual IEnumerator ActionStart (){
		yield return new WaitForSeconds(delayTime);
		ActionPlay();
	}
	
	public virtual void ActionPlay (){
		if (bPlayMode)
		{
			if (bRandom)
			{
				// The integer Random.Range excludes its upper bound, so the pick lies between 0
				// and Length-1, and at least one source is needed.
				int index = Random.Range(0, sound_Action.Length);
				sound_Action[index].Play();
			}
			else
			{
				int i = 0;
				while (i < sound_Action.Length)
				{
					sound_Action[i].Play();
					i++;
				}
			}
		}
		else
		{
			int j= 0;
			while (j < sound_Action.Length)
			{
				sound_Action[j].Stop();
				j++;
			}
		}
	}
	
}
