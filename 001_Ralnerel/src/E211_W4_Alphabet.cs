/*
 * Animates a letter piece. WaitTouch starts a pulse in which the child scales between MaxScaleRate
 * and MinScaleRate of its base scale, and StopTouch or SelectAction ends it. SelectAction moves
 * the piece to TargetPoint while the child shrinks and hops up and down. A loaded effect then
 * spawns, and the piece is reset to BasePoint and hidden. The pulse loop and the jump steps are
 * chained through iTween completion callbacks on this object.
 */
using UnityEngine;

public class e211_W4_Alphabet : MonoBehaviour {

	public GameObject Alphaobj;
	public GameObject BasePoint;
	public GameObject TargetPoint;

	/// <summary>
	/// Each pulse callback checks this flag, so clearing it lets the running tween finish without
	/// starting another.
	/// </summary>
	bool isWaitTouch = false;

	public GameObject ChildObj;

	public float TouchActionTime = 0.3f;
	public string TouchActionEaseType = "linear";
	Vector3 BaseScale = Vector3.one;
	public float MinScaleRate = 0.8f;
	public float MaxScaleRate = 1.1f;
	Vector3 ChildScale = Vector3.one;

	public float MoveTime = 0.7f;
	public float ScaleDownTime = 0.2f;
	public float ScaleDownRate;

	public float JumpUpTime = 0.4f;
	public float JumpDownTime = 0.3f;

	public string MoveEaseType = "linear";
	public string ScaleDownEaseType = "linear";
	public string JumpUpEaseType = "linear";
	public string JumpDownEaseType = "linear";
	public float JumpDistance = 2f;

	public GameObject Eff_Loaded;
	
	public GameObject CS_Select;


	// Use this for initialization
	void Start () {

		if(Alphaobj == null)
		{
			Alphaobj = gameObject;
		}

		if(BasePoint == null)
		{
			BasePoint = gameObject;
		}

		BaseScale = Alphaobj.transform.localScale;

		if(ChildObj!=null)
		{
			ChildScale = ChildObj.transform.localScale;
		}
	}

	public void WaitTouch()
	{
		// Stops any earlier tween on the child so two pulses don't run at once.
		iTween.Stop(ChildObj);

		isWaitTouch = true;
		ScaleUp();
	}

	void ScaleUp()
	{
		if(isWaitTouch)
		{
			// With ChildScale 1, MaxScaleRate 1.1 and MinScaleRate 0.8, the child grows to 1.1 and
			// ScaleDown shrinks it to 0.8, and the loop repeats with each half taking
			// TouchActionTime.
			iTween.ScaleTo(ChildObj, iTween.Hash("scale", ChildScale * MaxScaleRate,
			                                     "time", TouchActionTime,
			                                     "easetype", TouchActionEaseType,
			                                     "oncomplete", "ScaleDown",
			                                     "oncompletetarget", this.gameObject));
		}
	}

	void ScaleDown()
	{
		if(isWaitTouch)
		{
			iTween.ScaleTo(ChildObj, iTween.Hash("scale", ChildScale * MinScaleRate,
			                                     "time", TouchActionTime,
			                                     "easetype", TouchActionEaseType,
			                                     "oncomplete", "ScaleUp",
			                                     "oncompletetarget", this.gameObject));
		}
	}

	public void StopTouch()
	{
		isWaitTouch = false;
		iTween.Stop(ChildObj);

		ChildObj.transform.localScale = ChildScale;
	}

	public void SelectObj()
	{
		if(CS_Select!= null)
		{
			CS_Select.SetActive(true);
		}
	}

	public void SelectAction()
	{
		if(ChildObj != null)
		{
			// Clears the pulse and restores the child's scale first, so the shrink in JumpUp
			// starts from ChildScale; nothing happens when ChildObj is unset.
			isWaitTouch = false;

			iTween.Stop(ChildObj);
			ChildObj.transform.localScale = ChildScale;

			JumpUp();
		}
	}

	void JumpUp()
	{
		// The move, the shrink and the hop start together, and only the hop has a callback, so
		// JumpDown begins after JumpUpTime whatever MoveTime is.
		iTween.MoveTo(Alphaobj, iTween.Hash("position", TargetPoint.transform,
		                                   "time", MoveTime,
		                                   "easetype", MoveEaseType));

		// For example, a ScaleDownRate of 0.5 halves the child's scale over ScaleDownTime.
		iTween.ScaleTo(ChildObj, iTween.Hash("scale", ChildObj.transform.localScale * ScaleDownRate,
		                                    "time", ScaleDownTime,
		                                    "easetype", ScaleDownEaseType));

		iTween.MoveAdd(ChildObj, iTween.Hash("y", JumpDistance,
		                                    "time", JumpUpTime,
		                                    "easetype", JumpUpEaseType, 
		                                     "oncomplete", "JumpDown",
		                                     "oncompletetarget", this.gameObject));
	}

	void JumpDown()
	{
		iTween.MoveAdd(ChildObj, iTween.Hash("y", -JumpDistance,
		                                     "time", JumpDownTime,
		                                     "easetype", JumpDownEaseType,
		                                     "oncomplete", "Loaded",
		                                     "oncompletetarget", this.gameObject));
	}

	void Loaded()
	{
		if(Eff_Loaded != null)
		{
			GameObject tempObj = Instantiate(Eff_Loaded, ChildObj.transform.position, Eff_Loaded.transform.rotation) as GameObject;
			tempObj.SetActive(true);
		}

		// Reset runs before hiding, so the piece is back at BasePoint with its base scales when it
		// is next activated.
		ResetAlphabet();
		Alphaobj.SetActive(false);
	}

	public void ResetAlphabet()
	{
		Alphaobj.transform.position = BasePoint.transform.position;
		Alphaobj.transform.localScale = BaseScale;
		
		ChildObj.transform.localScale = ChildScale;
		ChildObj.transform.position = BasePoint.transform.position;
		
		ChildObj.SetActive(true);
	}

	/// <summary>
	/// A one-shot scale to the max size that sets no flag and has no callback; HideGuide scales
	/// back to ChildScale the same way.
	/// </summary>
	public void ShowGuide()
	{
		iTween.ScaleTo(ChildObj, iTween.Hash("scale", ChildScale * MaxScaleRate,
		                                     "time", TouchActionTime,
		                                     "easetype", TouchActionEaseType));
	}

	public void HideGuide()
	{
		iTween.ScaleTo(ChildObj, iTween.Hash("scale", ChildScale,
		                                     "time", TouchActionTime,
		                                     "easetype", TouchActionEaseType));
	}
}
