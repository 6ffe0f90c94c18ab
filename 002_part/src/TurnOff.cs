using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class TurnOff : MonoBehaviour
{

	public GameObject obj;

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
		yield return new WaitForSeconds(this.time);
		this.obj.SetActive(false);
	}

}
