/*
 * Triggers successActionItem while the player presses anywhere except on the objects listed in
 * otherCollider. Each frame while enabled, a ray is cast from cam through the first touch on iOS
 * or Android, or through the held left mouse button elsewhere. A hit on a listed object sets
 * bOtherColliderCheck and suppresses the trigger. SetTouchEnable and SetTouchDisable gate the
 * whole check.
 */
using UnityEngine;

public class Touch_not_collider_area_129_C2 : MonoBehaviour
{
	private Ray ray;
	
	private RaycastHit hit;
	
	private bool bActionStart;
	
	/// <summary>
	/// 터치할 카메라 선택
	/// </summary>
	public Camera cam;
	
	public GameObject successActionItem;
	
	public float delayTime;
	
	public GameObject[] otherCollider;
	
	public bool replayMode;
	
	private float limitTime;
	
	private bool bOtherColliderCheck;
	
	public Touch_not_collider_area_129_C2 (){
		bActionStart = true;
		limitTime = 30f;
	}
	
	public virtual void Update (){
		if (!bActionStart)
		{
			return ;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0)
			{
				// Only the first touch is considered.
				Touch touch = Input.touches[0];
				if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
				{
					bOtherColliderCheck = false;
					ray = cam.ScreenPointToRay((Vector3)touch.position);
					// The mobile raycast has no distance limit, while the mouse raycast below
					// stops at 100 units.
					if (Physics.Raycast(ray, out hit))
					{
						// While paused, a hit returns before triggering, but a miss still
						// triggers.
						if (Time.timeScale == 0)
						{
							return ;
						}
						CheckProcess(hit);
					}
					// This fires on every frame the touch begins or moves, so a drag sends
					// ActionStart repeatedly.
					if (!bOtherColliderCheck)
					{
						ActionPlay();
					}
				}
			}
		}
		else
		{
			if (Input.GetMouseButton(0))
			{
				bOtherColliderCheck = false;
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, 100))
				{
					if (Time.timeScale == 0)
					{
						return ;
					}
					CheckProcess(hit);
				}
				if (!bOtherColliderCheck)
				{
					ActionPlay();
				}
			}
		}
	}
	
	/// <summary>
	/// CheckProcess only ever sets the flag, so callers clear it before each ray.
	/// </summary>
	public virtual void CheckProcess ( RaycastHit  hit  ){
		int k= 0;
		while (k < otherCollider.Length)
		{
			if (hit.transform.gameObject == otherCollider[k])
			{
				bOtherColliderCheck = true;
			}
			k++;
		}
	}
	
	public virtual void ActionPlay (){
		bOtherColliderCheck = false;
		successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void SetTouchEnable (){
		bActionStart = true;
		bOtherColliderCheck = false;
	}
	
	public virtual void SetTouchDisable (){
		bActionStart = false;
	}
	
}
