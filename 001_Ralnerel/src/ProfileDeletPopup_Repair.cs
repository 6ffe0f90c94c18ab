/*
 * Puts the popup back at its parent's origin every time it is enabled.
 */
using UnityEngine;

public class ProfileDeletPopup_Repair : MonoBehaviour {
	
	void OnEnable()
	{
		Debug.Log("OnEnable 프로필 삭제 팝업 위치 초기화");
		transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
	}
}
