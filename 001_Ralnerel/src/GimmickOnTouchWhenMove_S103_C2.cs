/*
 * Plays gimmickSound when the object is clicked, but only on frames where it moved since the
 * previous Update; OnMouseDown needs a collider on the object.
 */
using UnityEngine;

public class GimmickOnTouchWhenMove_S103_C2 : MonoBehaviour {

	public AudioSource gimmickSound;

	private bool isTouchEnable;
	private Vector3 lastPos;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		//이전 포지션과 현재 포지션 비교 후 터치 가능/터치 불가능 확인
		if(lastPos != gameObject.transform.position)
			SetIsTouchEnable();
		else
			SetIsTouchDisable();

		// lastPos starts at the zero vector, so an object placed away from the origin counts as
		// moving on its first frame.
		lastPos = gameObject.transform.position;
	}

	void OnMouseDown()
	{
		if(isTouchEnable == true)
		{
			//터치 시 소리 나기
			gimmickSound.Play();
		}
	}

	//터치가 가능/불가능 한지 체크
	void SetIsTouchEnable()
	{
		isTouchEnable = true;
	}
	
	void SetIsTouchDisable()
	{
		isTouchEnable = false;
	}
}
