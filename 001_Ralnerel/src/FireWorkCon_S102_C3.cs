/*
 * Bursts a firework whose pieces are its children. FireWorkReady pulls every child to the parent's
 * position. FireWorkStart then fades the parent and children to alpha 0 over 1 s, sends each child
 * to its own point on a circle of fireWorkRadius and plays the sound. After that, Update destroys
 * the whole object once the first child has faded. FireWorkReady must come before FireWorkStart,
 * or the pieces spread from wherever they were.
 */
using UnityEngine;
using System.Collections;

public class FireWorkCon_S102_C3 : MonoBehaviour {

	public float fireWorkRadius; //폭죽이 퍼질 거리
	public int fireWorkTypeNum; //폭죽매쉬의 자식들의 펑 종류
	public AudioSource fireworkSound;

	private bool isFireWorkStart;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isFireWorkStart == true)
		{
			// Only child 0 is checked, so the object needs at least one child.
			if(gameObject.transform.GetChild(0).gameObject.renderer.material.color.a <= 0)
			{
				Destroy(gameObject);
			}
		}
	}

	//FireWorkReady
	void FireWorkReady ()
	{
		//이펙 생성 후 다음 객체 준비하기 용이하게 다 자식 위치로
		for(int i=0; i<gameObject.transform.childCount; i++)
		{
			gameObject.transform.GetChild(i).gameObject.transform.position = gameObject.transform.position;
		}
	}

	//FireWorkStart
	void FireWorkStart ()
	{
		StartCoroutine("FireWorkStartCoroutine");
	}

	IEnumerator FireWorkStartCoroutine ()
	{
		// Reads the object's own renderer, so the parent needs one.
		if(gameObject.renderer.material != null)
		{
			iTween.FadeTo(gameObject, iTween.Hash("time", 1f, "alpha", 0f));
		}
		for(int i=0; i<gameObject.transform.childCount; i++)
		{
			iTween.FadeTo(gameObject.transform.GetChild(i).gameObject, iTween.Hash("time", 1f, "alpha", 0f));
		}
		
		Vector3 tempPos;
		
		switch(fireWorkTypeNum)
		{
		case 1: //선 8개로 펑 - 빨강, 주황, 노랑, 초록(물), 파랑, 남색, 보라, 흰
			for(int i=0; i<gameObject.transform.childCount; i++)
			{
				// Child i of n goes to angle π(1−2i)/n, spacing the pieces 2π/n apart and going
				// clockwise from half a step above +x. With n 8: π/8, −π/8, −3π/8, and so on, 45°
				// apart.
				tempPos = new Vector3(gameObject.transform.position.x + fireWorkRadius * Mathf.Cos(Mathf.PI * (-2*i + 1) / gameObject.transform.childCount),
				                      gameObject.transform.position.y + fireWorkRadius * Mathf.Sin(Mathf.PI * (-2*i + 1) / gameObject.transform.childCount),
				                      gameObject.transform.position.z);

				// The 0.3 s delay on the move matches the 0.3 s sound delay, so the burst and the
				// sound start together.
				iTween.MoveTo(gameObject.transform.GetChild(i).gameObject, iTween.Hash("position", tempPos, "time", 1, "delay", 0.3f));
			}
			//소리 지연			
			yield return StartCoroutine("PlayFireWorkSound", 0.3f);
			
			break;
		case 2: //방사형으로 펑 - 별 모양 폭죽
			for(int i=0; i<gameObject.transform.childCount; i++)
			{
				tempPos = new Vector3(gameObject.transform.position.x + fireWorkRadius * Mathf.Cos(Mathf.PI * (-2*i + 1) / gameObject.transform.childCount),
				                      gameObject.transform.position.y + fireWorkRadius * Mathf.Sin(Mathf.PI * (-2*i + 1) / gameObject.transform.childCount),
				                      gameObject.transform.position.z);
				
				iTween.MoveTo(gameObject.transform.GetChild(i).gameObject, iTween.Hash("position", tempPos, "time", 1));
			}
			//소리 바로
			yield return StartCoroutine("PlayFireWorkSound", 0f);
			
			break;
		}
		
		//좀 있다가 사라지게
		isFireWorkStart = true;
	}

	IEnumerator PlayFireWorkSound (float delay)
	{
		yield return new WaitForSeconds(delay);
		
		fireworkSound.Play();
	}
}
