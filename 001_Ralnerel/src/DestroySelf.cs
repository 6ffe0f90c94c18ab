/*
 * Keeps its object active when it starts, then destroys that object one second later through a
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroySelf : MonoBehaviour 
{
	void Start()
	{
		gameObject.SetActive(true);
		StartCoroutine("AutoDistory");
	}
	IEnumerator AutoDistory()
	{
		yield return new WaitForSeconds(1.0f);
		Destroy(gameObject);
	}
}
