using UnityEngine;

public class e211_W3_Stone : MonoBehaviour {

	public GameObject StoneObj;
	public GameObject Eff_Crash;


	public float ScaleRate = 1.5f;
	public float FadeTime = 0.3f;
	public string FadeEaseType = "linear";

	public float MoveSpeed = 5.0f;
	public Vector3 MoveVector = Vector3.zero;
	public float MoveDistance = 4.0f;
	public string MoveEaseType = "linear";

	// Use this for initialization
	void Start () {
		if(StoneObj == null)
		{
			StoneObj = gameObject;
		}
	}

	public void Crash()
	{
		if(Eff_Crash!=null)
		{
			GameObject tempObj = Instantiate(Eff_Crash) as GameObject;
			tempObj.transform.position = StoneObj.transform.position;
			tempObj.SetActive(true);
		}

		int Rand = Random.Range(0, 2);
		if(Rand == 0)
		{
			MoveVector = MoveVector*-1;
		}
		iTween.MoveAdd(StoneObj, iTween.Hash("amount" , MoveVector,
		                                     "speed" , MoveSpeed,
		                                     "easetype" , MoveEaseType,
		                                     "oncomplete", "DestroyObj",
		                                     "oncompletetarget", this.gameObject));
		           // amount : 현재 위치에서 변경하려는 포지션값입니다.
		           // speed : 오브젝트가 특정 위치에 도달하기까지의 이동 속도입니다.
		           // easetype : 에니메이션의 유형을 지정하는 변수입니다.
		           // oncomplete : 해당 함수가 완료되면 시정 지정한 메서드를 호출합니다.
		           // oncompletetarget : 해당 함수 완료시 자신을 대상으로 다른 메서드를 실행할 때 사용합니다.
	}

	public void DestroyObj()
	{
		Destroy(StoneObj);
	}
}
