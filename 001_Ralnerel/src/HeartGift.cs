/*
 * Animates a point gain. The heart is placed at the start and flies along a three-point path in
 * one second. On landing it broadcasts OnChangePointValue, then grows while fading before it
 * destroys itself.
 */
using UnityEngine;

public class HeartGift : MonoBehaviour
{
	public UILabel labelPoint;
	
	Vector3[] path;
	float     alphaRate = 0f;
	float     actionTime = 1f;

	// Use this for initialization
	void Start ()
	{
	}
	
	public void StartAction(Vector3 vPos, Vector3 wayPos, Vector3 destination, int point)
	{
		ObbevoSoundPlayer.PlaySoundEff("28_point_get");
		
		this.gameObject.SetActive(true);
		
		iTween.Stop(this.gameObject);
		this.gameObject.transform.position = vPos;
		this.gameObject.transform.localScale = Vector3.one;
		
		path = null;
		path = new Vector3[] { vPos, wayPos, destination };
		
		labelPoint.text = "+" + point.ToString();
		
		this.PathAction();
	}
	
	void PathAction()
	{
		// iTween moves the heart through vPos, wayPos and destination in order, easing in so that
		// it speeds up toward destination.
		iTween.MoveTo(this.gameObject, iTween.Hash("path", path
		                                           , "time", 1f
		                                           , "easetype", iTween.EaseType.easeInCubic
		                                           , "oncomplete", "LandingAction"
		                                           , "oncompletetarget", this.gameObject));
	}
	
	void LandingAction()
	{
		Messenger.Broadcast("OnChangePointValue");
		
		// ScaleAdd adds 1.5 to each axis, so the scale goes from 1 to 2.5 over half a second.
		iTween.ScaleAdd(this.gameObject, iTween.Hash("amount", new Vector3(1.5f, 1.5f, 1.5f)
		                                             , "time", 0.5f
		                                             , "easetype", iTween.EaseType.easeOutCubic
		                                             , "oncomplete", "ActionEnd"
		                                             , "oncompletetarget", this.gameObject
		                                             , "onupdate", "ChangeAlpa"
		                                             , "onupdatetarget", this.gameObject));
	}
	
	void ChangeAlpa()
	{
		alphaRate += Time.deltaTime;
		
		// alphaRate starts at 0 and grows only during the scale tween. With actionTime 1 and a
		// 0.5-second tween, alpha falls from 1 to about 0.5 before ActionEnd destroys the heart.
		float alpha = 1f - (alphaRate / actionTime);
		
		if(alpha >= 0f)
		{
			UISprite sprite = this.gameObject.GetComponent<UISprite>();
			sprite.alpha = alpha;
		}
	}
	
	void ActionEnd()
	{
		GameObject.Destroy(this.gameObject);
	}

}
