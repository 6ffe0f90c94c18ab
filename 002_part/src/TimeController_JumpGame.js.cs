/*
 * Moves each puddle in turn 3 units ahead of pos_Target in x, half a second before its scheduled
 * time, and plays the star sound at that time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TimeController_JumpGame : MonoBehaviour
{
	public AudioSource sound_Star;
	public Transform pos_Target;
	public GameObject[] puddles;
	public float[] spawnTimes;
	
	private int currentIndex = 0;
	// Use this for initialization
	public virtual IEnumerator  Start (){
		currentIndex = 0;
		while(currentIndex < puddles.Length) {
			var temptime = 0f;
			if(currentIndex == 0)
				temptime = spawnTimes[currentIndex];
			else
				temptime = spawnTimes[currentIndex]-spawnTimes[currentIndex-1];
				
			// With spawnTimes {2, 5}: wait 1.5, place puddle 0, sound at 2; wait 2.5, place puddle
			// 1 at 4.5, sound at 5.
			yield return new WaitForSeconds(temptime-0.5f);
			
			var puddlePos = puddles[currentIndex].transform.position;
			puddlePos.x = pos_Target.position.x + 3;
			puddles[currentIndex].transform.position = puddlePos;
			yield return new WaitForSeconds(0.5f);
			sound_Star.Play();
			currentIndex++;
		}
	}
	
	public virtual void  Main (){}
}
