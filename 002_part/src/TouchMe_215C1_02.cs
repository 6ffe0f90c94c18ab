/*
 * On the first press, turns off the touch hint, disables its own collider so it will not react
 * again, activates the next action object and, if shakeFeedBack is set, shakes.
 */
using System;
using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class TouchMe_215C1_02 : MonoBehaviour
{
	public TouchMe_215C1_02 ()
	{
		this.shakeTime = 0.5F;
	}
	
	public virtual void Start () 
	{
	}
	
	public virtual void Update () 
	{
	}
	
	public virtual void OnMouseDown ()
	{
		this.touchMeEffect.SetActive(false);
		this.gameObject.collider.enabled = false;
		this.nextAction.SetActive(true);
		if (this.shakeFeedBack)
		{
			this.Shake();
		}
	}
	
	public virtual void Shake ()
	{
		// Shakes by shakeAmount on each axis over shakeTime seconds, 0.5 by default.
		iTween.ShakePosition(this.gameObject, iTween.Hash(new object[]{"amount", this.shakeAmount, "easeType", iTween.EaseType.linear, "delay", 0F, "time", this.shakeTime}));
	}
	
	public GameObject nextAction;
	
	public GameObject touchMeEffect;
	
	public bool shakeFeedBack;
	
	public Vector3 shakeAmount;
	
	public float shakeTime;
}
