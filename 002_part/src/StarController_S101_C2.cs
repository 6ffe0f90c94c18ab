/*
 * Swaps this object for changeItem and turns on the star particle when ActionStart arrives, unless
 * the game is paused.
 */
using System;
using UnityEngine;

[Serializable]
public class StarController_S101_C2 : MonoBehaviour
{
	public GameObject changeItem;
	public GameObject starParticle;

	//	Use this for initialization
	public virtual void Start ()
	{
	}
	
	//	Update is called once per frame
	public virtual void Update ()
	{
	}
	
	public virtual void ActionStart ()
	{
		// 게임중 포즈상태일 때 현실로 돌아가지 않도록
		if (Time.timeScale == 0)
			return;
		changeItem.active = true;
		starParticle.active = true;
		gameObject.active = false;
	}
	
}
