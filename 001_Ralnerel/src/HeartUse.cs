/*
 * Animates a point spend. The heart appears at the given position, doubles in size, rises 0.15
 * units and fades out over actionTime, then broadcasts OnChangePointValue and destroys itself.
 */
using UnityEngine;

public class HeartUse : MonoBehaviour
{
	public UILabel labelPoint;

	float     alphaRate = 0f;
	float     actionTime = 1f;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	public void StartAction(Vector3 vPos, int point)
	{
		ObbevoSoundPlayer.PlaySoundEff("26_EP_activated");
		
		this.gameObject.SetActive(true);
		
		iTween.Stop(this.gameObject);
		this.gameObject.transform.position = vPos;
		this.gameObject.transform.localScale = Vector3.one;
		
		labelPoint.text = "-" + point.ToString();
		
		this.StartGiveAction();
	}
	
	private void StartGiveAction()
	{
		alphaRate = 0f;

		// The scale and move tweens run together for actionTime; the scale tween alone drives the
		// fade and the end call.
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", this.gameObject.transform.localScale * 2f
		                                            , "time", actionTime
		                                            , "easetype", iTween.EaseType.linear
		                                            , "oncomplete", "HeartActionEnd"
		                                            , "oncompletetarget", this.gameObject
		                                            , "onupdate", "ChangeAlpa"
		                                            , "onupdatetarget", this.gameObject));

		iTween.MoveBy(this.gameObject, iTween.Hash( "y", 0.15f
		                                            , "time", actionTime
		                                            , "easetype", iTween.EaseType.linear));
	}
	
	void ChangeAlpa()
	{
		alphaRate += Time.deltaTime;
		
		// alphaRate is reset to 0 when the tween starts, so with actionTime 1 alpha reaches 0.5
		// after half a second and 0 at the end; frames that would give a negative alpha leave it
		// unchanged.
		float alpha = 1f - (alphaRate / actionTime);
		
		if(alpha >= 0f)
		{
			UISprite sprite = this.gameObject.GetComponent<UISprite>();
			sprite.alpha = alpha;
		}
	}

	private void HeartActionEnd()
	{
		Messenger.Broadcast("OnChangePointValue");
		GameObject.Destroy(this.gameObject);
	}
}
