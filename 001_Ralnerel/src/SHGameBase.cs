/*
 * Base of the E301 and level-test game controllers, and the touch helper other games call
 * statically. GetTouch, GetDrag and GetTouchRelease read the first finger on a device, or the
 * left mouse button otherwise, keep the pointer in screenPoint and return the camera ray through
 * it. The instance part holds the shared game state: the touch gate, the idle hint timer, the
 * scene objects a controller switches on and waits on, and the induce effect.
 */
using UnityEngine;

public class SHGameBase : MonoBehaviour
{
	// 마지막 입력 위치 (화면 좌표)
	public static Vector3 screenPoint = Vector3.zero;

	public Camera gameCam;

	public GameObject startScene;
	public GameObject endScene;
	public GameObject[] waitScenes;
	public GameObject[] successScenes;
	public GameObject[] failScenes;

	public GameObject successEff;
	public GameObject induceEff;

	// 입력이 없을 때 대기 연출까지의 시간
	public float waitTime = 10f;

	protected float waitCheckTime = float.MaxValue;

	protected Ray ray;
	protected RaycastHit hit;
	protected GameObject hitObj;

	protected bool isTouchEnable = false;
	protected bool isDrag = false;

	//--------------------------------------------------------------------------------
	// 입력
	public static bool GetTouch(Camera cam, out Ray ray)
	{
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began)
				return SetScreenPoint(cam, touch.position, out ray);
		}
		else if(Input.GetMouseButtonDown(0))
		{
			return SetScreenPoint(cam, Input.mousePosition, out ray);
		}

		ray = new Ray();
		return false;
	}

	public static bool GetDrag(Camera cam, out Ray ray)
	{
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
				return SetScreenPoint(cam, touch.position, out ray);
		}
		else if(Input.GetMouseButton(0))
		{
			return SetScreenPoint(cam, Input.mousePosition, out ray);
		}

		ray = new Ray();
		return false;
	}

	public static bool GetTouchRelease(Camera cam, out Ray ray)
	{
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Ended)
				return SetScreenPoint(cam, touch.position, out ray);
		}
		else if(Input.GetMouseButtonUp(0))
		{
			return SetScreenPoint(cam, Input.mousePosition, out ray);
		}

		ray = new Ray();
		return false;
	}

	// The mouse cannot be cancelled; only a finger taken over by the system is.
	public static bool GetTouchCanceled()
	{
		if(Input.touchCount > 0)
			return Input.GetTouch(0).phase == TouchPhase.Canceled;

		return false;
	}

	static bool SetScreenPoint(Camera cam, Vector3 point, out Ray ray)
	{
		screenPoint = point;
		ray = cam.ScreenPointToRay(point);
		return true;
	}

	//--------------------------------------------------------------------------------
	// 터치 허용
	protected void SetIsTouchEnable()
	{
		isTouchEnable = true;
	}

	protected void SetIsTouchDisable()
	{
		isTouchEnable = false;
		isDrag = false;
	}

	//--------------------------------------------------------------------------------
	// 대기 연출 타이머
	protected void SetWaitCheckTimeNow()
	{
		waitCheckTime = Time.time;
	}

	// float.MaxValue + waitTime never falls below Time.time, so this disarms the hint.
	protected void SetWaitCheckTimeFloatMax()
	{
		waitCheckTime = float.MaxValue;
	}

	// When no input came for waitTime seconds, plays one wait scene at random; once it has turned
	// itself off the timer starts again, unless touch was switched off meanwhile.
	protected void CheckWaitTime()
	{
		if(waitCheckTime + waitTime < Time.time)
		{
			SetWaitCheckTimeFloatMax();

			if(waitScenes == null || waitScenes.Length == 0)
				return;

			GameObject waitScene = waitScenes[Random.Range(0, waitScenes.Length)];
			waitScene.SetActive(true);
			StartCoroutine(RearmAfterScene(waitScene));
		}
	}

	System.Collections.IEnumerator RearmAfterScene(GameObject scene)
	{
		while(scene.activeSelf) yield return null;

		if(isTouchEnable && waitCheckTime == float.MaxValue)
			SetWaitCheckTimeNow();
	}

	//--------------------------------------------------------------------------------
	// 연출 정지
	protected void StopScene(GameObject[] scenes)
	{
		if(scenes == null) return;

		for(int i = 0; i < scenes.Length; i++)
			StopScene(scenes[i]);
	}

	protected void StopScene(GameObject scene)
	{
		if(scene != null && scene.activeSelf)
		{
			scene.SendMessage("EndCutscene", SendMessageOptions.DontRequireReceiver);
			scene.SetActive(false);
		}
	}

	//--------------------------------------------------------------------------------
	// 유도 이펙트
	protected void OnInduceEff()
	{
		if(induceEff != null) induceEff.SetActive(true);
	}

	protected void OffInduceEff()
	{
		if(induceEff != null) induceEff.SetActive(false);
	}
}
