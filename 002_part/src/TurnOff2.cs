using System;
using UnityEngine;

[Serializable]
public class TurnOff2 : MonoBehaviour
{

	public GameObject targetObject;

	public float time;

	// Use this for initialization
	public void  Start()
	{
		this.targetObject.SetActive(false);
	}

	// Update is called once per frame
	public void  Update()
	{
		
	}

}
