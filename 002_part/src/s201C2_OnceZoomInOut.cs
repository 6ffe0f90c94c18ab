/*
 * Grows the object to 1.3 times its current x scale on every axis over movingTime, then a second
 * tween delayed by movingTime returns it to that x scale.
 */
using UnityEngine;

[System.Serializable]

/**
 * 게임의 오브젝트들을 순서대로 ZoomIn/Out 시키는 클래스
 */
public class s201C2_OnceZoomInOut : MonoBehaviour {
	public float movingTime = 0.4f;
	
	public void Start () {

	}

	public void Update () {

	}

	/**
	* ZoomInOut한다.
	*/
	public void ZoomInOut()
	{
		Vector3 myPrevScale = gameObject.transform.localScale;

		iTween.ScaleTo(gameObject, iTween.Hash("x",myPrevScale.x * 1.3f,"y",myPrevScale.x * 1.3f,"z",myPrevScale.x * 1.3f,"time",movingTime));
		iTween.ScaleTo(gameObject, iTween.Hash("x",myPrevScale.x,"y",myPrevScale.x,"z",myPrevScale.x,"time",movingTime, "delay", movingTime)); // 원래 크기로 돌아온다.
	}
}
