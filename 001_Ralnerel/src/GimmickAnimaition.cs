/*
 * Animates one gimmick object that hides at an offset (x+moveX, y+moveY) from its rest point (x,
 * y, z). StartAni activates it and tweens it to the rest point over two seconds. After that,
 * GimmickAni and GimmickAniend call each other to shake it between plus and minus (shakeX,
 * shakeY). If the main panel is active, WaitForGimmickEnd waits waitSecond. Then, if the
 * controller's CheckNum is still true, it tweens the object back and lets the controller's
 * GameGimmick pick the next gimmick.
 */
using UnityEngine;
using System.Collections;

public class GimmickAnimaition : MonoBehaviour {
	public float x;
	public float y;
	public float z;

	GameObject gimmickCon;

	public float moveX;
	public float moveY;

	public float shakeX;
	public float shakeY;

	public float aniSpeed;

	public float waitSecond;

	public iTween.EaseType easeTypeStart;
	public iTween.EaseType easeTypeEnd;
	public iTween.EaseType easeTypeShake;

	GameObject mainUI;

	// Use this for initialization
	void Start () {
		mainUI = 	GameObject.Find("Panel BG");
		gimmickCon = GameObject.Find("PlatformUIController(Platform)");
		GetPosition();
		// Start parks the object at its hidden offset and deactivates it, so only StartAni makes
		// it visible.
		gameObject.SetActive(false);

	
	}
	
	/// <summary>
	/// Snaps the object to the hidden offset and returns that point. For example, x=0 and
	/// moveX=-300 give a local x of -300.
	/// </summary>
	public Vector3 GetPosition (){
		Vector3 tempV = new Vector3(x + moveX,y +moveY,z);
		transform.localPosition = tempV;

		return tempV;
	} 

	public void StartAni()
	{
		gameObject.SetActive(true);

		iTween.MoveTo(gameObject, 
		              iTween.Hash("position", new Vector3(x, y, z), "islocal",true,  "time", 2.0f, "easetype", easeTypeStart, 
		            "oncompletetarget", gameObject, "oncomplete", "GimmickAni"));
		 
		if(mainUI != null){
			if(mainUI.activeInHierarchy){
				StartCoroutine("WaitForGimmickEnd");
			}
		}else{
			mainUI = GameObject.Find("Panel BG");
			if(mainUI != null && mainUI.activeInHierarchy){
				StartCoroutine("WaitForGimmickEnd");
			}
		}
	}

	IEnumerator WaitForGimmickEnd(){
		if(gimmickCon != null){
			// CheckNum is false once a click has taken over, and GimmickClick then drives the
			// return itself.
			if( !gimmickCon.GetComponent<GimmickController>().CheckNum){
				yield break;
			}
			yield return new WaitForSeconds(waitSecond);
			// Checked again because a click during the wait clears CheckNum.
			if( gimmickCon.GetComponent<GimmickController>().CheckNum){
				iTween.MoveTo(gameObject, 
		              iTween.Hash("position", new Vector3(x + moveX, y + moveY, z), "islocal",true,   "time", 1.0f, "easetype", easeTypeEnd, 
		            "oncompletetarget", gimmickCon.gameObject, "oncomplete", "GameGimmick"));
			}
		}
	}

	void GimmickAni(){

		iTween.MoveTo(gameObject, 
		              iTween.Hash("position", new Vector3(x + shakeX, y +shakeY, z),"islocal",true,  "speed",aniSpeed, "time", 0.5f, "easetype", easeTypeShake, 
		              "oncompletetarget", gameObject, "oncomplete", "GimmickAniend"));
	}

	void GimmickAniend()
	{
		iTween.MoveTo(gameObject, 
			          iTween.Hash("position", new Vector3(x - shakeX, y - shakeY, z), "islocal",true, "speed", aniSpeed,"time", 0.5f, "easetype", easeTypeShake, 
			          "oncompletetarget", gameObject, "oncomplete", "GimmickAni"));

		
	}
	/// <summary>
	/// Same return tween as WaitForGimmickEnd, but with no wait and no CheckNum check.
	/// </summary>
	public void GimmickRestart()
	{
		iTween.MoveTo(gameObject, 
		              iTween.Hash("position", new Vector3(x + moveX, y + moveY, z), "islocal",true, "time", 1.0f, "easetype", easeTypeEnd, 
		              "oncompletetarget", gimmickCon.gameObject, "oncomplete", "GameGimmick"));
	}

	public void StopItweenAndCoroutine(){
		StopCoroutine("WaitForGimmickEnd");
		// Stops only this object's tweens, which also ends the shake ping-pong.
		iTween.Stop(gameObject);
	}
}
