using UnityEngine;

[System.Serializable]
public class s203C2_drag_cookie : MonoBehaviour {
	
	public int index;
	public Camera cam;
	public GameObject target;
	public bool bFailItem;
	
	public GameObject 	pressActionItem;
	public GameObject	releaseActionItem;
	
	public GameObject triggerEnterEff;

	public AudioSource se_press;
	public AudioSource se_release;

	public GameObject	controller;

	bool mouseState;
	Vector3 MousePos;
	Vector3 OrignPos;

	bool bTriggerEnter;
	// Use this for initialization
	public virtual void Start () 
	{
		if( target == null )
			target = gameObject;
		
		OrignPos = target.transform.position;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if( !collider.enabled)
			return;
		#if UNITY_IPHONE || UNITY_ANDROID
		 if (1 == Input.touchCount && (Input.touches [0].phase == TouchPhase.Began || Input.touches [0].phase == TouchPhase.Stationary) && CheckPressItem()) 
		#else	
		if (Input.GetMouseButtonDown (0) && CheckPressItem())
		#endif
		{
			mouseState = true;
			pressActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			se_press.Play();
		}
		#if UNITY_IPHONE || UNITY_ANDROID
		if (1 == Input.touchCount && (Input.touches [0].phase == TouchPhase.Ended || Input.touches [0].phase == TouchPhase.Canceled))  
		#else	 
		if (Input.GetMouseButtonUp (0)) 
		#endif
		{
			if( bTriggerEnter && !bFailItem )
			{
				target.collider.enabled = false;
				controller.SendMessage("SetSuccess", index,SendMessageOptions.DontRequireReceiver);
				
			}
			else
			{
				
				if( mouseState ) {
					se_release.Play();
					if( bTriggerEnter )
						controller.SendMessage("SetFail", index,SendMessageOptions.DontRequireReceiver);
				}
				
				target.transform.position = OrignPos;
			}
			mouseState = false;
			releaseActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			
		}
		
		if( mouseState ) {
			MousePos = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -cam.transform.position.z));
			target.transform.position = new Vector3(MousePos.x, MousePos.y, target.transform.position.z);
		}
	}
	
	public bool CheckPressItem() {
		RaycastHit hit;
		
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		
		#if UNITY_IPHONE || UNITY_ANDROID
		if (2 == Input.touchCount)
		{
			
			ray = cam.ScreenPointToRay (Input.touches [1].position);
			
			if (Physics.Raycast (ray, out hit, 20f))
			{
				if( Time.timeScale == 0 )
					return false;
				if( target == hit.transform.gameObject )
					return true;
			}
			
		}
		#endif
		
		if (Physics.Raycast (ray, out hit, 20f))
		{
			if( Time.timeScale == 0 )
				return false;
			if( target == hit.transform.gameObject )
				return true;
		}

		return false;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		
		if( other.gameObject.tag == "CollisionBox" )
		{
			triggerEnterEff.SetActive(true);
			bTriggerEnter = true;
		}

	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		if( other.gameObject.tag == "CollisionBox" )
		{
			triggerEnterEff.SetActive(false);
			bTriggerEnter = false;
		}
	}
}
