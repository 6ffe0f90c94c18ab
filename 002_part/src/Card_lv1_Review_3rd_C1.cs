/*
 * Moves, scales and toggles collision for one food card with iTween tweens. Movement methods turn
 * the collider off first, and CompleteGotoPosition turns it back on when the tween finishes unless
 * SetMoveEnd has locked the card. SetBaseScale must run before ScaleInShell or Scale100, because
 * those tween back to the scale it recorded.
 */
using UnityEngine;

public class Card_lv1_Review_3rd_C1 : MonoBehaviour
{
	public float moveSpeed;
	public GameObject dialog_Fail;
	
	private Vector3 basePosition;
	private Vector3 baseScale;
	/// <summary>
	/// Once true, finished moves no longer re-enable the collider.
	/// </summary>
	private bool moveEnd;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public virtual void SetPosition(Vector3 v)
	{
		transform.position = v;
	}
	
	public virtual void CopyTransform(Transform t)
	{
		transform.position = t.transform.position;	
		transform.localRotation = t.transform.localRotation;
		transform.localScale = t.transform.localScale;
	}
	
	public virtual void SetBasePosition(Vector3 v)
	{
		basePosition = v;	
	}
	
	public virtual void SetBaseScale()
	{
		// Record the placed size, then hide the card at zero scale until its shell opens.
		baseScale = transform.localScale;
		
		//setZero
		transform.localScale = new Vector3(0, 0, 0);
	}
	
	public virtual void GotoBasePosition()
	{
		GotoTargetPosition(basePosition);	
	}
	
	public virtual void GotoTargetPosition(Vector3 v)
	{
		// The collider stays off while moving, so the card can't be hit mid-tween.
		SetCollider(false);
		iTween.MoveTo(gameObject, iTween.Hash("position", v, "time", moveSpeed, "islocal", true, "easeType", iTween.EaseType.easeInOutCubic, "oncomplete", "CompleteGotoPosition", "oncompletetarget", gameObject));
	}
	
	public virtual void GotoTargetPositionEnd(Vector3 v)
	{
		SetCollider(false);
		iTween.MoveTo(gameObject, iTween.Hash("position", v, "time", moveSpeed, "islocal", true, "easeType", iTween.EaseType.easeInOutCubic, "oncomplete", "CompleteGotoPosition", "oncompletetarget", gameObject));
		// Fires after the full move time, so the shrink starts as the card arrives.
		Invoke("ScaleDownInClam", moveSpeed);
	}
	
	public virtual void ScaleDownInClam()
	{
		// Shrinks each axis relative to its current value; for example, a card at 0.07 ends at
		// 0.04.
		iTween.ScaleAdd(gameObject, iTween.Hash("x", -0.03f, "y", -0.03f, "z", -0.03f, "time", 0.25f, "easeType", iTween.EaseType.easeInOutCubic));
	}
	
	public virtual void ScaleInShell(bool b)
	{
		if(b)
		{
			iTween.ScaleTo(gameObject, iTween.Hash("x", baseScale.x, "y", baseScale.y, "z", baseScale.z, "time", 0.3f));
		}
		else
		{
			// Closing waits 0.15 seconds before shrinking to zero, while opening starts at once.
			iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3f, "delay", 0.15f));
		}
	}

	public virtual void Scale0()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3f, "delay", 0.15f));
	}

	public virtual void Scale100()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", baseScale.x, "y", baseScale.y, "z", baseScale.z, "time", 0.3f));
	}

	public virtual void CompleteGotoPosition()
	{
		// Cards sent into the clam stay without collision after they arrive.
		if(moveEnd == false)
		{
			SetCollider(true);
		}
	}
	
	public virtual void SetCollider(bool b)
	{
		// Only the first collider type found is toggled, checked in the order sphere, box, mesh;
		// with none, nothing happens.
		if((SphereCollider)gameObject.GetComponent(typeof(SphereCollider)))
		{
			((SphereCollider)gameObject.GetComponent(typeof(SphereCollider))).enabled = b;
		}
		else if((BoxCollider)gameObject.GetComponent(typeof(BoxCollider)))
		{
			((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = b;
		}
		else if((MeshCollider)gameObject.GetComponent(typeof(MeshCollider)))
		{
			((MeshCollider)gameObject.GetComponent(typeof(MeshCollider))).enabled = b;
		}
	}
	
	public virtual void ActionFailDialog()
	{
		dialog_Fail.SetActive(true);	
	}
	
	public virtual void SetMoveEnd()
	{
		moveEnd = true;	
	}
}
