using UnityEngine;

[System.Serializable]
public class ClickCheckItem : MonoBehaviour
{
	public Camera cam;
	public GameObject checkCollisionItem;
	public GameObject clickActionItem;
	public Controller_step_touch_game controller_game;
	int count_CheckItem;
	Ray ray;
	RaycastHit hit;
	Transform camTransform;

	public virtual void Awake()
	{
		if( !cam )cam = Camera.main;
		
		if (!cam)Debug.LogError ("Can't find camera tagged MainCamera");
		else
		{
			camTransform = cam.transform;
			if( !checkCollisionItem )checkCollisionItem = gameObject;
		}
	}
	
	public virtual void Update () 
	{
	#if UNITY_IPHONE || UNITY_ANDROID
		if ( 0 < Input.touchCount ) {
			if( Input.touches [0].phase == TouchPhase.Began ) 
			{
				ray = cam.ScreenPointToRay (Input.touches [0].position);
				if (Physics.Raycast (ray, out hit, 100f))
				{
					if( Time.timeScale == 0 )
						return;
					CheckProcess(hit);
				}
			}
		}
	#else
		if ( Input.GetMouseButtonUp(0) )
		{

			ray = cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit,100f)) {
				if( Time.timeScale == 0 )
					return;
				CheckProcess(hit);
			}
		}
	#endif
	}

	public virtual void CheckProcess(RaycastHit hit)
	{
		if( checkCollisionItem.activeSelf )
		{
			if (hit.transform.gameObject == checkCollisionItem)
			{
				controller_game.AddCount();
				clickActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}

		}
	}
	
}
