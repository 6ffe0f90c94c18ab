/*
 * Drives a chase between two objects along the iTween paths "SwiperPath" and "PritevioPath". After
 * an intro tween, each object advances every frame by a percentage rate. Each touch spins the
 * pedal with an exponential ease-out and raises pritevio's rate for one second. Two seconds after
 * the last tap, the swiper's rate grows by half of that boost, unless the slow point has been
 * reached. When either path percentage reaches isSlowPointRate, both rates drop to fixed slow
 * values and the UI camera eases to UICamPos, once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController_e212w2g2 : MonoBehaviour {
	public Camera UICamera;
	public GameObject ActionPedal;
	private float speed = 0.0f;
	private bool switchButton = false;
	private bool ActionStart = false;
	private bool isSpin = false;
	public float StartSpeed;
	public float MaxSpeed;
	/// <summary>
	/// Seconds elapsed in the current spin ease; each touch resets it to zero.
	/// </summary>
	public double stime;
	public float duriation;


	// Action
	public GameObject ActionPritevio;
	/// <summary>
	/// A percentage from 0 to 100; it is divided by 100 for PointOnPath. It grows by a fixed amount
	/// each frame, so progress depends on frame rate.
	/// </summary>
	private float pathPersent = 0;
	private float SwiperpathPersent = 0;
	public GameObject ActionSwiper;

	public float pritevioSpeedRate = 0.0f;
	public float swiperSpeed = 0.0f;
	public float swiperSpeedRate = 0.0f;
	public float pritevioSpeedAcc;
	/// <summary>
	/// The rate restored when a boost ends; the slow point overwrites it.
	/// </summary>
	private float originPritevioSpeed;


	// EndPoint
	public float isSlowPointRate;
	/// <summary>
	/// Makes the slow-down block below run only once.
	/// </summary>
	private bool isSlowPoint = false;



	private bool pritevioMoveTrigger = false;
	private bool swiperMoveTrigger = false;

	public Transform Pos_StartPoint_Pritevio;
	public Transform Pos_StartPoint_Swiper;
	public Transform UICamPos;

	void Start(){
		originPritevioSpeed = pritevioSpeedRate;
		StartCoroutine("startAction");
	}

	IEnumerator startAction(){
		iTween.MoveTo(ActionSwiper, iTween.Hash(
			"position", Pos_StartPoint_Swiper,
			"time", 2.5f,
			"easeType", iTween.EaseType.easeOutBack,
			"looptype", iTween.LoopType.none));
		// Path following starts only after the 2.5 s tween has finished, so MoveUpdate does not
		// compete with MoveTo.
		yield return new WaitForSeconds(2.7f);
		swiperMoveTrigger = true;

		iTween.MoveTo(ActionPritevio, iTween.Hash(
			"position", Pos_StartPoint_Pritevio,
			"time", 2.5f,
			"easeType", iTween.EaseType.easeOutBack,
			"looptype", iTween.LoopType.none));
		yield return new WaitForSeconds(3.2f);
		pritevioMoveTrigger = true;
	}


	void Update () {

		if(Input.touchCount > 0)
		{
			// Only the first touch found in Began or Ended phase is handled each frame.
			for(int i = 0; i < Input.touchCount; ++i)
			{
				Touch touch = Input.GetTouch(i);
				// 터치 시작
				if (touch.phase == TouchPhase.Began)
				{
					touchBegan(touch.position);
					break;
				}
				// 터치 종료
				else if (touch.phase == TouchPhase.Ended)
				{
					touchRelease(touch.position);
					break;
				}
			}
		}

		if(switchButton == true){
			// speed eases from StartSpeed toward StartSpeed + MaxSpeed. With StartSpeed 0 and
			// MaxSpeed 10, the pedal turns 10 degrees a frame right after a tap, slowing to about
			// 0.01 when stime reaches duriation.
			if(stime < duriation){
				stime += Time.deltaTime;
				speed = (float)ExpoEaseOut(stime, StartSpeed, MaxSpeed, duriation);
			}
			// The rotation is applied per frame, not scaled by deltaTime, and its negative sign
			// turns the pedal clockwise.
			ActionPedal.transform.Rotate(Vector3.forward, Mathf.Abs(speed - MaxSpeed) * -1);
		}

		if(pritevioMoveTrigger){
			Vector3 pos = iTween.PointOnPath(iTweenPath.GetPath("PritevioPath"), pathPersent / 100f);
			iTween.MoveUpdate(ActionPritevio, iTween.Hash("position", pos, "easetype", iTween.EaseType.linear, "orienttopath", true));
			pathPersent += pritevioSpeedRate;
		}


		if(swiperMoveTrigger){
			Vector3 pos = iTween.PointOnPath(iTweenPath.GetPath("SwiperPath"), SwiperpathPersent / 100f);
			iTween.MoveUpdate(ActionSwiper, iTween.Hash("position", pos, "easetype", iTween.EaseType.linear, "orienttopath", true));
			SwiperpathPersent += swiperSpeedRate;
		}

		// 슬로우 추가
		if(SwiperpathPersent >= isSlowPointRate && !isSlowPoint){
			swiperSpeedRate = 0.03f;
			pritevioSpeedRate = 0.08f;
			originPritevioSpeed = pritevioSpeedRate;
			isSlowPoint = true;

			iTween.MoveTo(UICamera.gameObject, iTween.Hash(
				"position", UICamPos,
				"time", 7.5f,
				"easeType", iTween.EaseType.easeOutSine,
				"looptype", iTween.LoopType.none));
		}
		if(pathPersent >= isSlowPointRate && !isSlowPoint){
			swiperSpeedRate = 0.03f;
			pritevioSpeedRate = 0.08f;
			originPritevioSpeed = pritevioSpeedRate;
			isSlowPoint = true;

			iTween.MoveTo(UICamera.gameObject, iTween.Hash(
				"position", UICamPos,
				"time", 4.5f,
				"easeType", iTween.EaseType.easeOutSine,
				"looptype", iTween.LoopType.none));
		}
	}


	/// <summary>
	/// Exponential ease-out that returns b at t = 0 and approaches b + c as t nears d. Example: b =
	/// 0, c = 10, t = d/2 gives 10 × (1 − 2^-5) ≈ 9.69.
	/// </summary>
	double ExpoEaseOut(double t, double b, double c, double d)
	{
		return (c * (-System.Math.Pow(2, -10 * t / d) + 1) + b);
	}

	void touchBegan(Vector3 position){
		switchButton = true;
		stime = 0.0;
		speed = MaxSpeed;

		// Restarting cancels the pending reset, so taps within one second stack. With a rate of
		// 0.1 and an acc of 0.05, two quick taps give 0.2, and one second after the last tap the
		// rate returns to 0.1.
		StopCoroutine("SpinAction");
		StartCoroutine("SpinAction");
		pritevioSpeedRate = pritevioSpeedRate + pritevioSpeedAcc;
	}

	IEnumerator SpinAction(){
		yield return new WaitForSeconds(1.0f);
		switchButton = false;
		stime = 0.0;
		speed = MaxSpeed;
		pritevioSpeedRate = originPritevioSpeed;	// 가속 해제
		// Each new tap cancels this wait, so a burst of taps adds to the swiper only once, two
		// seconds after the final tap.
		yield return new WaitForSeconds(1.0f);
		if(!isSlowPoint){
			swiperSpeedRate = swiperSpeedRate + pritevioSpeedAcc/2f;	// 몇초뒤에 추격하기 시작
		}
	}

	void touchRelease(Vector3 position){
	
	}

	/// <summary>
	/// Returns the hit object only if it is tagged "TouchAble", otherwise null; multiplying the
	/// direction by 10 does not limit the ray's length.
	/// </summary>
	GameObject GetTouchObject(Vector3 position){

		RaycastHit hit;
		GameObject obj = null;

		Ray ray = UICamera.ScreenPointToRay (position);
		if( Physics.Raycast(ray.origin, ray.direction * 10, out hit)){	// ray.origin
			if(hit.collider.gameObject.tag.Equals("TouchAble")){
				obj = hit.collider.gameObject;
			}
		}
		return obj;
	}
}
