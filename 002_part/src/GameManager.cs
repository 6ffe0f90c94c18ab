using UnityEngine;

[System.Serializable]

/**
 * 게임 전역 고나리자
 * 게임이 시작되며 씬에서 사용될 매니저의 초기 설정 관리할 목적
 */
public class GameManager : MonoBehaviour{
	public int selectedMusical;
	
	
	public void Start () {
	
	}

	public void Update () {
	
	}
	
	public void SetMusical(int setV)
	{
	selectedMusical = setV;
	}
}
