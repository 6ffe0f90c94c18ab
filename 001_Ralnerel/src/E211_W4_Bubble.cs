/*
 * Judges objects that enter this bubble's trigger. A tag that contains strColliderObjTag is
 * needed, and the name must also contain strColliderObjName for a success. Otherwise the object is
 * told to fail and the dialog manager is asked for a fail cutscene. On success, the bubble is
 * popped with an effect, its highlight is reset and the success cutscene is shown. The scale
 * methods highlight or dim the binding object, and ClearStep frees the character and hides the
 * binding.
 */
using UnityEngine;

public class e211_W4_Bubble : MonoBehaviour {

	public GameObject BindingObj;
	public GameObject BubbleObj;
	public GameObject CharObj;
	public GameObject FreeCharObj;

	public GameObject Eff_Success;

	public GameObject CS_Success;

	public GameObject DialogManager;

	public GameObject Eff_Clear;

	public string strColliderObjTag = "CollisionBox";
	public string strColliderObjName = string.Empty;

	public string strSuccessSendMessage = "SuccessObj";
	public string strFailSendMessage = "FailObj";

	Vector3 BaseScale = Vector3.one;

	public float MinScaleRate = 0.8f;
	public float MaxScaleRate = 1.2f;

	public float ResetScaleTime = 0.5f;
	public float ScaleUpTime = 0.5f;
	public float ScaleDownTime = 0.5f;

	public string ResetScaleEaseType = "linear";
	public string ScaleUpEaseType = "linear";
	public string ScaleDownEaseType = "linear";


	// Use this for initialization
	void Start () {
		if(BindingObj == null)
		{
			BindingObj = gameObject;
		}

		// BaseScale is read from this object while the tweens act on BindingObj, so the two match
		// only when BindingObj is left unset.
		BaseScale = gameObject.transform.localScale;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag.Contains(strColliderObjTag))
		{
			if(other.gameObject.name.Contains(strColliderObjName))
			{
				// With DontRequireReceiver, an object that has no such method is skipped silently
				// instead of logging an error.
				other.gameObject.SendMessage(strSuccessSendMessage, SendMessageOptions.DontRequireReceiver);

				CorrectAlphabet();
			}
			else
			{
				other.gameObject.SendMessage(strFailSendMessage, SendMessageOptions.DontRequireReceiver);

				if(DialogManager != null)
				{
					DialogManager.SendMessage("Play_CS_Fail", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	void CorrectAlphabet()
	{
		if(Eff_Success != null)
		{
			GameObject tempObj = Instantiate(Eff_Success, BubbleObj.transform.position, Eff_Success.transform.rotation) as GameObject;
			tempObj.SetActive(true);
		}

		BubbleObj.SetActive(false);
		// Stops any highlight tween and snaps the binding back to its base scale after the bubble
		// is hidden.
		ResetScale();

		if(CS_Success != null)
		{
			CS_Success.SetActive(true);
		}
	}

	public void ScaleUp()
	{
		iTween.ScaleTo(BindingObj, iTween.Hash("scale", BaseScale * MaxScaleRate,
		                                     "time", ScaleUpTime,
		                                     "easetype", ScaleUpEaseType));
	}

	public void ScaleDown()
	{
		iTween.ScaleTo(BindingObj, iTween.Hash("scale", BaseScale * MinScaleRate,
		                                     "time", ScaleDownTime,
		                                     "easetype", ScaleDownEaseType));
	}

	public void ResetScale()
	{
		iTween.Stop(BindingObj);

		BindingObj.transform.localScale = BaseScale;
	}

	public void ClearStep()
	{
		if(Eff_Clear != null)
		{
			GameObject tempObj = Instantiate(Eff_Clear, BubbleObj.transform.position, Eff_Clear.transform.rotation) as GameObject;
			tempObj.SetActive(true);
		}

		if(FreeCharObj != null)
		{
			FreeCharObj.SetActive(true);
		}

		BindingObj.SetActive(false);
	}

}
