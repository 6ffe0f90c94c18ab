/*
 * Plays a one-shot effect. ActionStart snaps the object to startPos and startScale, then starts,
 * per flag, iTween tweens to endPos, endScale and alpha 0. Update destroys the object once its
 * material alpha reaches 0, so only a fade removes it. A material that starts at alpha 0 is
 * destroyed on the first frame.
 */
using UnityEngine;

//쏘는 이펙, 풍선들, 새가 와서 옆자리에서 깜짝 놀람

public class GimmickCon_S102_C2 : MonoBehaviour {
	
	public bool isGimmickMove;
	public Vector3 startPos;
	public Vector3 endPos;
	public float moveDuration;
	
	public bool isGimmickScale;
	public Vector3 startScale;
	public Vector3 endScale;
	public float scaleDuration;
	
	public bool isGimmickFadeOut;
	public float fadeDuration;

	private string state = "start";

	void Start()
	{
		
	}

	void Update ()
	{
		
		//투명도가 0이 됐을 경우 없앤다 - CAUTION!!!! 이펙 하나가 와득 쏘면 1초 넘어가서 사라질건데 사라지기 전에 최대한 불러 주자
		if(gameObject.renderer.material.color.a <= 0)
		{
			Destroy(gameObject);
		}
	}

	//ActionStart
	void ActionStart ()
	{
		//위치 초기화
		gameObject.transform.position = startPos;
		gameObject.transform.localScale = startScale;

		if(isGimmickMove == true)
		{
			iTween.MoveTo(gameObject, iTween.Hash("time", moveDuration, "position", endPos));
		}

		if(isGimmickScale == true)
		{
			iTween.ScaleTo(gameObject, iTween.Hash("time", scaleDuration, "scale", endScale));
		}
		
		if(isGimmickFadeOut == true)
		{
			// Destruction waits on this fade, so with isGimmickFadeOut off the object stays until
			// something else removes it.
			iTween.FadeTo(gameObject, iTween.Hash("time", fadeDuration, "alpha", 0f));
		}
	}
}
