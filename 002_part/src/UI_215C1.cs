/*
 * Holds the guide line objects assigned in the inspector; it has no behaviour.
 */
using System;
using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class UI_215C1 : MonoBehaviour
{
	public virtual void Start () 
	{
	}
	
	public virtual void Update () 
	{
	}
	
	public GameObject[] guideLine;
}
