/*
 * Places each puddle three units right of pos_Target in x, one after another, timed by spawnTimes.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class TimeController_JumpGame_S101_C2 : MonoBehaviour
{
	public AudioSource sound_Star;
	public Transform pos_Target;
	public GameObject[] puddles;
	public float[] spawnTimes;
	int currentIndex;

	public virtual IEnumerator Start ()
	{
		currentIndex = 0;
		while (currentIndex < puddles.Length)
		{
			float temptime;
			// spawnTimes counts from start, so the waits use differences. Example: times 2 and 5
			// move the puddles at 1.5 and 4.5 seconds, each half a second before its listed time.
			if (currentIndex == 0)
				temptime = spawnTimes [currentIndex];
			else
				temptime = spawnTimes [currentIndex] - spawnTimes [currentIndex - 1];
			yield return new WaitForSeconds (temptime - 0.5f);
			
			Vector3 originTransform = puddles [currentIndex].transform.position;
			originTransform.x = pos_Target.position.x + 3;
			puddles [currentIndex].transform.position = originTransform;
			
			yield return new WaitForSeconds (0.5f);
			
			currentIndex++;
		}
	}
}
