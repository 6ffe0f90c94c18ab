using UnityEngine;
using System;

[System.Serializable]
public class painterActiveMgr_141C3 : MonoBehaviour
{
	public painter painterScript;
	
	// Use this for initialization
	public virtual void Start ()
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	
	}

	public virtual void ActionStart()
	{
		painterScript.bStart = true;
	}

	public virtual void ActionStop()
	{
		painterScript.bStart = false;
	}

	public virtual void Main () {}
}
