/*
 * Handles a click on a gimmick. While the controller's CheckNum is true, it clears CheckNum and
 * CheckClick and replaces the shake with a ping-pong scale pulse. After three seconds it tweens
 * the object back to its hidden offset and asks the controller for the next gimmick.
 */
using UnityEngine;
using System.Collections;

public class GimmickClick : MonoBehaviour {
	GameObject gimmickCon;

	public float scaleX;
	public float scaleY;
	public float scaleZ;

	// Use this for initialization
	void Start () {
		gimmickCon = GameObject.Find("PlatformUIController(Platform)");
	}

	public void OnStopAni(){
		if( gimmickCon.GetComponent<GimmickController>().CheckNum){
			gimmickCon.GetComponent<GimmickController>().CheckClick = false;
			gimmickCon.GetComponent<GimmickController>().CheckNum = false;
			iTween.Stop(gameObject);
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(scaleX, scaleY, scaleZ), "time", 1.0f , "easetype", iTween.EaseType.easeInOutCirc,"looptype", iTween.LoopType.pingPong));
			StartCoroutine("WaitForGimmickEnd");
		}
	}

	IEnumerator WaitForGimmickEnd(){
		yield return new WaitForSeconds(3.0f);
		iTween.Stop(gameObject);
		// GetPosition snaps the object to the hidden point. The current position is therefore
		// saved and restored so that MoveTo starts from where the object really is.
		Vector3 currentLocalPos = transform.localPosition;
		var returnPos = gameObject.GetComponent<GimmickAnimaition>().GetPosition();
		transform.localPosition = currentLocalPos;
		iTween.MoveTo(gameObject, iTween.Hash("position", returnPos, "islocal",true,  "time", 1.4f, "easetype", iTween.EaseType.easeOutBack));
		// A zero time resets the scale to 1 at once.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.0f , "easetype", iTween.EaseType.easeInCirc,"looptype", iTween.LoopType.none));
		gimmickCon.GetComponent<GimmickController>().GameGimmick();
		
	}

	public void StopItweenAndCoroutine(){
		StopCoroutine("WaitForGimmickEnd");
		iTween.Stop(gameObject);
	}

}
