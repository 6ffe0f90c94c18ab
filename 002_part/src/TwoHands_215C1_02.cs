/*
 * Drives a two-hand gesture in which dragging one hand moves its partner in mirror image. While a
 * hand is held, Update mirrors the other hand's x around zero and checks whether the held hand
 * passed its limit. When it does, both hands snap to their limits, the pair is marked complete,
 * dragging is disabled and a dialog opens. NextStage swaps the normal pair for the benny pair, and
 * once both pairs are complete it opens the next scene after one second. Each frame, two plane
 * alphas follow the x of the active right hand.
 */
using System;
using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class TwoHands_215C1_02 : MonoBehaviour
{
	public virtual void Start () 
	{
		// One touch at a time, so only one hand is dragged and the other can follow it.
		Input.multiTouchEnabled = false;
	}
	
	public virtual void Update () 
	{
		if (this.hitObject)
		{
			this.SyncHandPosition();
		}
		this.PlaneAlpha();
		this.StarGlowPlaneAlpha();
	}
	
	public virtual void HitObject (Transform t)
	{
		this.hitObject = t.transform.gameObject;
		string _name = this.hitObject.name.ToString();
		// The grabbed object's name selects which hand leads, and exactly one flag is set; an
		// object with another name leaves the flags as they were.
		if (_name == "HandLeft")
		{
			this.narmalLeftHandSync = true;
			this.narmalRightHandSync = false;
			this.bennyLeftHandSync = false;
			this.bennyRightHandSync = false;
		}
		else if (_name == "HandRight")
		{
			this.narmalLeftHandSync = false;
			this.narmalRightHandSync = true;
			this.bennyLeftHandSync = false;
			this.bennyRightHandSync = false;
		}
		else if (_name == "BennyHandLeft")
		{
			this.narmalLeftHandSync = false;
			this.narmalRightHandSync = false;
			this.bennyLeftHandSync = true;
			this.bennyRightHandSync = false;
		}
		else if (_name == "BennyHandRight")
		{
			this.narmalLeftHandSync = false;
			this.narmalRightHandSync = false;
			this.bennyLeftHandSync = false;
			this.bennyRightHandSync = true;
		}
	}
	
	public virtual void NextStage ()
	{
		// The first branch runs only between the two stages and opens dialogBenny[0]; the second
		// needs both pairs complete.
		if (this.isCompleteNormalHand && !this.isCompleteBennyHand)
		{
			this.hand[0].SetActive(false);
			this.hand[1].SetActive(false);
			this.bennyHand[0].SetActive(true);
			this.bennyHand[1].SetActive(true);
			this.dialogBenny[0].SetActive(true);
		}
		if (this.isCompleteNormalHand && this.isCompleteBennyHand)
		{
			this.Invoke("End", 1F);
		}
	}
	
	public virtual void ActionObject (Transform t)
	{
		// Releasing before the active pair is complete sends both of its hands back to their
		// bases; a completed pair stays where it snapped.
		if (this.hand[0].active && this.hand[1].active && !this.isCompleteNormalHand)
		{
			this.hand[0].SendMessage("Goto_BasePosition");
			this.hand[1].SendMessage("Goto_BasePosition");
		}
		if (this.bennyHand[0].active && this.bennyHand[1].active && !this.isCompleteBennyHand)
		{
			this.bennyHand[0].SendMessage("Goto_BasePosition");
			this.bennyHand[1].SendMessage("Goto_BasePosition");
		}
		// Clearing the held object stops Update from mirroring until the next grab.
		this.hitObject = null;
	}
	
	public virtual void SyncHandPosition ()
	{
		if (this.narmalLeftHandSync)
		{
			// The left hand completes by moving right past its limit and the right hand by moving
			// left past its own, so both hands are pinned at their limits together.
			if (this.hand[0].gameObject.transform.position.x > this.hand[0].gameObject.GetComponent<Hand_215C1_02>().Get_LimitXpos())
			{
				Vector3 leftPosition = this.hand[0].gameObject.transform.position;
				leftPosition.x = this.hand[0].gameObject.GetComponent<Hand_215C1_02>().Get_LimitXpos();
				this.hand[0].gameObject.transform.position = leftPosition;
				Vector3 rightPosition = this.hand[1].gameObject.transform.position;
				rightPosition.x = this.hand[1].gameObject.GetComponent<Hand_215C1_02>().Get_LimitXpos();
				this.hand[1].gameObject.transform.position = rightPosition;
				this.isCompleteNormalHand = true;
				this.dialogPritevio.SetActive(true);
				this.touchController.DisableDrag();
			}
			Vector3 mirroredPosition = this.hand[1].gameObject.transform.position;
			// Only x is mirrored; for example a left hand at x = -0.5 puts the right hand at x =
			// 0.5, and y and z stay unchanged.
			mirroredPosition.x = this.hitObject.transform.position.x * -1;
			this.hand[1].gameObject.transform.position = mirroredPosition;
		}
		if (this.narmalRightHandSync)
		{
			if (this.hand[1].gameObject.transform.position.x < this.hand[1].gameObject.GetComponent<Hand_215C1_02>().Get_LimitXpos())
			{
				Vector3 leftPosition = this.hand[0].gameObject.transform.position;
				leftPosition.x = this.hand[0].gameObject.GetComponent<Hand_215C1_02>().Get_LimitXpos();
				this.hand[0].gameObject.transform.position = leftPosition;
				Vector3 rightPosition = this.hand[1].gameObject.transform.position;
				rightPosition.x = this.hand[1].gameObject.GetComponent<Hand_215C1_02>().Get_LimitXpos();
				this.hand[1].gameObject.transform.position = rightPosition;
				this.isCompleteNormalHand = true;
				this.dialogPritevio.SetActive(true);
				this.touchController.DisableDrag();
			}
			Vector3 mirroredPosition = this.hand[0].gameObject.transform.position;
			mirroredPosition.x = this.hitObject.transform.position.x * -1;
			this.hand[0].gameObject.transform.position = mirroredPosition;
		}
		if (this.bennyLeftHandSync)
		{
			if (this.bennyHand[0].gameObject.transform.position.x > this.bennyHand[0].gameObject.GetComponent<Hand_215C1_02>().Get_LimitXpos())
			{
				Vector3 leftPosition = this.bennyHand[0].gameObject.transform.position;
				leftPosition.x = this.bennyHand[0].gameObject.GetComponent<Hand_215C1_02>().Get_LimitXpos();
				this.bennyHand[0].gameObject.transform.position = leftPosition;
				Vector3 rightPosition = this.bennyHand[1].gameObject.transform.position;
				rightPosition.x = this.bennyHand[1].gameObject.GetComponent<Hand_215C1_02>().Get_LimitXpos();
				this.bennyHand[1].gameObject.transform.position = rightPosition;
				this.isCompleteBennyHand = true;
				this.dialogBenny[1].SetActive(true);
				this.touchController.DisableDrag();
			}
			Vector3 mirroredPosition = this.bennyHand[1].gameObject.transform.position;
			mirroredPosition.x = this.hitObject.transform.position.x * -1;
			this.bennyHand[1].gameObject.transform.position = mirroredPosition;
		}
		if (this.bennyRightHandSync)
		{
			if (this.bennyHand[1].gameObject.transform.position.x < this.bennyHand[1].gameObject.GetComponent<Hand_215C1_02>().Get_LimitXpos())
			{
				Vector3 leftPosition = this.bennyHand[0].gameObject.transform.position;
				leftPosition.x = this.bennyHand[0].gameObject.GetComponent<Hand_215C1_02>().Get_LimitXpos();
				this.bennyHand[0].gameObject.transform.position = leftPosition;
				Vector3 rightPosition = this.bennyHand[1].gameObject.transform.position;
				rightPosition.x = this.bennyHand[1].gameObject.GetComponent<Hand_215C1_02>().Get_LimitXpos();
				this.bennyHand[1].gameObject.transform.position = rightPosition;
				this.isCompleteBennyHand = true;
				this.dialogBenny[1].SetActive(true);
				this.touchController.DisableDrag();
			}
			Vector3 mirroredPosition = this.bennyHand[0].gameObject.transform.position;
			mirroredPosition.x = this.hitObject.transform.position.x * -1;
			this.bennyHand[0].gameObject.transform.position = mirroredPosition;
		}
	}
	
	public virtual void PlaneAlpha ()
	{
		if (this.hand[1].gameObject.active)
		{
			// Alpha is 1.8 minus the right hand's x, so x = 1.2 gives 0.6 and x = 0.6 gives 1.2;
			// the benny check comes second and wins if both pairs are active.
			this.tmpXpos = 1.2F - this.hand[1].gameObject.transform.position.x;
			this.tmpXpos += 0.6F;
		}
		if (this.bennyHand[1].gameObject.active)
		{
			this.tmpXpos = 1.2F - this.bennyHand[1].gameObject.transform.position.x;
			this.tmpXpos += 0.6F;
		}
		// If neither right hand is active, the value from the last frame is reapplied.
		Color planeColor = this.plane.gameObject.transform.renderer.material.color;
		planeColor.a = this.tmpXpos;
		this.plane.gameObject.transform.renderer.material.color = planeColor;
	}
	
	public virtual void StarGlowPlaneAlpha ()
	{
		if (this.hand[1].gameObject.active)
		{
			this.tmpXpos2 = 1.2F - this.hand[1].gameObject.transform.position.x;
			// Alpha is 2.05 times (1.2 - x), so x = 1.2 gives 0 and x = 0.8 gives 0.82.
			this.tmpXpos2 += this.tmpXpos2 * 1.05F;
		}
		if (this.bennyHand[1].gameObject.active)
		{
			this.tmpXpos2 = 1.2F - this.bennyHand[1].gameObject.transform.position.x;
			this.tmpXpos2 += this.tmpXpos2 * 1.05F;
		}
		Color _tintColor = this.starGlowPlane.gameObject.transform.renderer.material.GetColor("_TintColor");
		_tintColor.a = this.tmpXpos2;
		this.starGlowPlane.gameObject.transform.renderer.material.SetColor("_TintColor", _tintColor);
	}
	
	public virtual void End ()
	{
		this.nextScene.SetActive(true);
	}
	
	public Touch_Controller_Multi touchController;
	
	public GameObject[] hand;
	
	public GameObject[] bennyHand;
	
	public GameObject plane;
	
	public GameObject starGlowPlane;
	
	public GameObject nextScene;
	
	public GameObject dialogPritevio;
	
	public GameObject[] dialogBenny;
	
	private GameObject hitObject;
	
	private bool narmalLeftHandSync;
	
	private bool narmalRightHandSync;
	
	private bool bennyLeftHandSync;
	
	private bool bennyRightHandSync;
	
	/// <summary>
	/// Kept between frames so that the alpha holds its value while no right hand is active.
	/// </summary>
	private float tmpXpos;
	
	private float tmpXpos2;
	
	private bool isCompleteNormalHand;
	
	private bool isCompleteBennyHand;
}
