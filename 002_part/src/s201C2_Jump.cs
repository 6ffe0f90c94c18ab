using UnityEngine;
using System.Collections;

[System.Serializable]

/**
 * 왕개구리의 움직임을 구현한다.
 */
public class s201C2_Jump : MonoBehaviour {
	public GameObject core; // 왕개구리의 몸체를 담당하는곳. 현재는 Core object를 넣어줌. 이 오브젝트를 움직여서 점프를 구현한다.
	public GameObject gameMng; // 게임 매니져
	public GameObject steppingStoneMng; // 징검다리의 발판을 관리하는 매니져
	public GameObject[] successTalk; // 교수님에서 받는 응원메시지(풍선말) [Prefab]
	public GameObject[] failTalk; // 교수님에서 받는 실패메시지(풍선말) [Prefab]
	public AudioClip jumpSoundEffect; // 점프시 나는 소리 -> 사운드 이펙트 3.wav
	private float lobHeight = 0.6f; // 왕개구리의 몸체가 움직일때 쓰는 포물선 움직임의 Height 값
	private float lobTime = 0.4f; // 움직임에 드는 시간
	public GameObject dialogCircle;
	public GameObject dialogSquare;
	public GameObject dialogTriangle;
	public GameObject dialogSuccess;
	private int tutorialJumpCounter = 0;

	public void Start () {

	}

	public void Update () {
	}

	/**
	* 왕개구리를 지정된 위치로 점프시킨다.
	*@param	Transform lookTarget 바라볼 위치
	*@param	Vector3 targetPos : 점프 성공시 왕개구리가 도착하는 위치 값
	*@param Boolean _success : 점프가 성공했는지에 관한 체크
	*/
	public IEnumerator playJump(Transform lookTarget, Vector3 targetPos, bool _success) {
		gameMng.SendMessage("DisableTouch"); // 실패시에도 다시 터치가 활성화되야 하므로 loofTarget를 활용할 수 없다.

		GameObject tmpObj = gameMng.gameObject.GetComponent<s201C2_GameMng>().GetNowFigure(); // 현재 밟고있는 징검다리
		if(gameMng.gameObject.GetComponent<s201C2_GameMng>().GetTutorialMode()) // 튜토리얼 모드 일때는 교수님과 대화가 필요하다.
		{
			// 징검다리의 종류체크
			int tmpType = tmpObj.gameObject.GetComponent<s201C2_SteppingStoneObject>().myType;
			if(tmpType == 0)
				dialogCircle.SetActive(true);
			else if(tmpType == 1)
				dialogSquare.SetActive(true);
			else if(tmpType == 2)
				dialogTriangle.SetActive(true);

			yield return new WaitForSeconds(1.5f);

			steppingStoneMng.SendMessage("ZoomInOutIcon", tutorialJumpCounter); // 튜토리얼시 아이콘 증감 효과 (모양에 맞게)
			tutorialJumpCounter++; // 튜토리얼 점프 카운커 증가
		}
		else
			dialogSuccess.SetActive(true);

		transform.LookAt(lookTarget); // 점프하기전에 목표를 바라본다.

		if(_success) // 성공했을때는 점프를 하고 실패했을때는 점프를 하지 않는다.
		{
			core.gameObject.GetComponent<Animator>().SetBool("Jump",true); // 왕개구리가 꾹 눌러주는 동작을 한 후(짧은 대기시간)
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo(gameObject, iTween.Hash ("position",targetPos,"time",lobTime,"easeType",iTween.EaseType.linear,"oncomplete","JumpSuccess","oncompletetarget",gameObject)); // 왕개구리를 이동시킨다.
		}
	}

	public void JumpSuccess()
	{
		if(core.gameObject.transform.localPosition.y < 0) // 왕개구리가 징검다리 밑에 묻혀있지 않도록 한다.
		{
			Vector3 corePosition = core.gameObject.transform.localPosition;
			corePosition.y = 0;
			core.gameObject.transform.localPosition = corePosition;
		}

		gameMng.SendMessage("FinishedJump"); // 점프의 완료를 알린다. (다른 파일로 보냄)
	}
}
