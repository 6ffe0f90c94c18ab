/*
 * Hides four assigned objects together after a delay of time seconds. ActionStart is a coroutine,
 * so nothing happens unless something starts it as one.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ActionDisappear : MonoBehaviour
{

	public GameObject obj1;
	public GameObject obj2;
	public GameObject obj3;
	public GameObject obj4;

	public float time;

	// Use this for initialization
	public void  Start()
	{

	}

	// Update is called once per frame
	public void  Update()
	{

	}

	public IEnumerator ActionStart()
	{
		// Each of the four fields is deactivated without a null check, so all four must be
		// assigned.
		yield return new WaitForSeconds(this.time);
		this.obj1.SetActive(false);
		this.obj2.SetActive(false);
		this.obj3.SetActive(false);
		this.obj4.SetActive(false);
	}

}
