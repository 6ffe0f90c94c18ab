/*
 * Each time the object is enabled, it schedules its own deactivation after delayTime seconds (3 by
 * default), so every re-enable starts the timer again.
 */
using System;
using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class autoDisable_215C2 : MonoBehaviour
{
	public autoDisable_215C2 ()
	{
		this.delayTime = 3F;
	}
	
	public virtual void OnEnable ()
	{
		this.Invoke("DisableMe", this.delayTime);
	}
	
	public virtual void DisableMe ()
	{
		this.gameObject.SetActive(false);
	}
	
	public float delayTime;
}
