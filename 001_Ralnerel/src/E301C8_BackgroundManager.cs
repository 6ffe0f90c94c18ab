/*
 * Drives a car forward along z while active and lets it switch between three lanes. It keeps two
 * background tiles leapfrogging ahead and places alphabet objects in front of the car. A fail mode
 * blinks the car and blocks lane changes, and a bonus mode runs the car at ten times speed for 3
 * seconds. ActionStop also messages controller with GameStart.
 */
using UnityEngine;

// 차가 스스로 이동하는 경우 게임을 너무 못하는 경우 실패, 잘하면 보너스 모드 등장
public class E301C8_BackgroundManager : MonoBehaviour {

	public GameObject[] background;
	public GameObject car;
	public GameObject carBoosterEffect;

	public float carMoveXInterval;
	public float carSpeed = 1.0f;
	public float alphabetAttachDistance = 10.0f;

	public GameObject[] alphabet;
	public GameObject controller;

	public AudioSource carSideMoveSound;

	private Vector3 tmp;

	/// <summary>
	/// Lane index from 0 to 2, with 1 as the centre lane.
	/// </summary>
	private int carAreaIndex = 1; // 가운데

	private bool bActionStart = false;
	private bool bBlinkMode = false;

	private int curAttachIndex = 0;
	private int curStepIndex = 0;
	private int carBlinkCount = 0;

	// 현재 스피드
	private float speed = 0.0f;

	void Update () {
		if (!bActionStart)
			return;

		// The car's parent is moved, not the car, so lane tweens on the car's local x and the
		// forward motion do not interfere.
		tmp = car.transform.parent.position;
		tmp.z += Time.deltaTime*speed;

		car.transform.parent.position = tmp;
	}

	void ActionStart() {
		bActionStart = true;

		// 게임 시작 호출
		speed = carSpeed;
	}

	// 게임 중지
	void ActionStop() {
		bActionStart = false;
		// Unlike Pause, stopping also asks the controller to start its game flow.
		controller.SendMessage ("GameStart", SendMessageOptions.DontRequireReceiver);
	}

	// 게임 종료 시 호출, 일시 정지
	void Pause () {
		bActionStart = false;
	}

	// 차가 앞으로 나가면 백그라운드 무한 스프라이트
	void AttachBackground(Vector3 pos) {
		// The index alternates with each call: the first call moves tile 1, the next tile 0, then
		// tile 1 again. Each time, the chosen tile jumps to pos.z while keeping its x and y.
		Vector3 tmp = background [++curAttachIndex % 2].transform.position;
		tmp.z = pos.z;

		// 반대 편 백그라운드 다시 붙임
		background [curAttachIndex % 2].transform.position = tmp;
	}
	
 	void ShowAlphabetRoad() {
		// 단어 보여줌.
		Vector3 tmp = alphabet [curStepIndex].transform.position;
		tmp.z = car.transform.position.z + alphabetAttachDistance;
		alphabet [curStepIndex].transform.position = tmp;

		alphabet [curStepIndex].SetActive (true);

		curStepIndex++;
	}

	// 차량 왼쪽으로 한칸 이동
	void MoveCarLeft() {
		if (bBlinkMode)
			return;

		// A left move at lane 0 goes to -1, is put back to 0 and exits without a tween or sound.
		if (--carAreaIndex < 0) { // 0 ~ 2
			carAreaIndex = 0;
			return;
		}

		float time = 0.5f;

		iTween.Stop (car);
		// Local x is (lane-1)*carMoveXInterval: lane 0 gives -interval, lane 1 gives 0 and lane 2
		// gives +interval.
		iTween.MoveTo (car, iTween.Hash ("islocal", true, "x", (carAreaIndex-1)*carMoveXInterval, "time", time, "easetype", iTween.EaseType.linear));
		// The car tilts to 345 degrees (15 degrees left) over the first half of the move, then
		// straightens over the second half.
		iTween.RotateTo (car, iTween.Hash ("y", 345.0f, "delay", 0f, "time", time*0.5f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (car, iTween.Hash ("y", 0.0f, "delay", time*0.5f, "time", time*0.5f, "easetype", iTween.EaseType.linear));

		carSideMoveSound.Play ();
	}

	// 차량 오른쪽으로 한칸 이동
	void MoveCarRight() {
		if (bBlinkMode)
			return;

		if (++carAreaIndex >= 3) {
			carAreaIndex = 2;
			return;
		}

		float time = 0.5f;

		iTween.Stop (car);
		iTween.MoveTo (car, iTween.Hash ("islocal", true, "x", (carAreaIndex-1)*carMoveXInterval, "time", time, "easetype",  iTween.EaseType.linear));
		iTween.RotateTo (car, iTween.Hash ("y", 15f, "delay", 0f, "time", time*0.5f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (car, iTween.Hash ("y", 0f, "delay", time*0.5f, "time", time*0.5f, "easetype",  iTween.EaseType.linear));

		carSideMoveSound.Play ();
	}

	// 실패 모드 들어감
	void SetFailMode() {
		if (bBlinkMode)
			return;

		// Cancels any lane tween, snaps the car to the centre lane with world x 0 and no rotation,
		// then starts blinking.
		iTween.Stop (car);
		carAreaIndex = 1;
		Vector3 tmp = car.transform.position;
		tmp.x = 0.0f;
		car.transform.position = tmp;
		car.transform.localEulerAngles = Vector3.zero;

		bBlinkMode = true;
		// BlinkCar runs every 0.25 seconds until it cancels itself.
		InvokeRepeating ("BlinkCar", 0.25f, 0.25f);
	}

	// 실패 애니메이션
	void BlinkCar() {
		// Even counts hide the car and odd counts show it. The stop test only runs on odd counts,
		// so blinking ends at count 5 with the car visible, after six calls or about 1.5 seconds.
		if (carBlinkCount % 2 == 0) {
			car.transform.parent.gameObject.SetActive(false);
		} else {
			car.transform.parent.gameObject.SetActive(true);

			if(carBlinkCount > 4) {
				bBlinkMode = false;
				carBlinkCount = 0;
				CancelInvoke("BlinkCar");
			}
		}

		carBlinkCount++;
	}

	// 실패
	public bool isBlinkMode() {
		return bBlinkMode;
	}

	// 보너스 모드 들어감
	void SetBonusMode() {
		// Bonus speed is ten times the base speed; for example, carSpeed 1 becomes 10 units per
		// second, and SetOriginalMode restores it after 3 seconds.
		speed = carSpeed*10f;
		carBoosterEffect.SetActive (true);

		Invoke ("SetOriginalMode", 3f);
	}

	void SetOriginalMode() {
		speed = carSpeed;
		carBoosterEffect.SetActive (false);
	}
}
