using UnityEngine;
using System.Collections;

public class Show_variable_object_S202_C1 : MonoBehaviour {
	//딜레이 이후 타겟 오브젝트를 활성화시키는 기능
	//타겟 오브젝트가 SetObject로 지정된 오브젝트로 변경됨
	
	public GameObject target;	//활성화시킬 대상
	public float delayTime;
	
	IEnumerator ActionStart() {
		yield return new WaitForSeconds(delayTime);
		ActionPlay();
	}

	void ActionPlay() {
		target.SetActive(true);
	}
	
	void SetObject(GameObject obj) {
		target = obj;
	}
}
