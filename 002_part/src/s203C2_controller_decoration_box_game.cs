/*
 * Decoration choice screen. While the pointer is held, it raycasts every frame; hitting one of
 * three buttons sets selectIndex to 0, 1 or 2 and fires that button's success action. The first
 * button hit also fires exitActionItem. Hitting closeButton stores selectIndex in the shared
 * s203C2_info_box, fires the end action and stops all input.
 */
using UnityEngine;

[System.Serializable]
public class s203C2_controller_decoration_box_game : MonoBehaviour {
	
	public	Camera	cam;
		
	public GameObject[] successActionItem;
	public GameObject  startActionItem;
	public GameObject  endActionItem;
	public GameObject  exitActionItem;
	public GameObject  closeButton;
	public GameObject UIButton01;
	public GameObject UIButton02;
	public GameObject UIButton03;
	
	public AudioSource buttonSound;
	int selectIndex;
	int count;
	bool 					bGameEnd;

	Vector3 exitOriginScale;
	Vector3 exitScale;

	
	Ray ray;
	RaycastHit hit;

	s203C2_info_box info;
	// Use this for initialization
	public virtual void Start () 
	{
		info = s203C2_info_box.GetInstance();
		
		startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(bGameEnd)
			return;
		
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) 
		{
			if (0 < Input.touchCount) {
				// Began and Stationary touches, and a held mouse button, all count, so count rises
				// on every frame the pointer rests on a button.
				if( Input.touches [0].phase == TouchPhase.Began || Input.touches [0].phase == TouchPhase.Stationary) 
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
		}
		else 
		{
			if ( Input.GetMouseButton(0) )
			{

				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hit,100f)) 
				{
					if( Time.timeScale == 0 )
						return;
					CheckProcess(hit);
				}
			}
		}
	}

	public void CheckProcess(RaycastHit hit)
	{
		GameObject gObject = hit.transform.gameObject;

		if( gObject == UIButton01 )
		{
				count++;
				selectIndex = 0;
		}
		else if(  gObject == UIButton02 )
		{
				count++;
				selectIndex = 1;
		}
		else if( gObject == UIButton03 )
		{
			count++;
				selectIndex = 2;
		}
		else if( gObject == closeButton )
		{
			bGameEnd = true;
			buttonSound.Play();
			// Closing without choosing stores the default 0. Each close adds one entry to the
			// shared box.
			info.SetBoxInfo(selectIndex);
			endActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}
		else
			return;
		
		// Because a close sets bGameEnd first, no success action is sent on close.
		if( selectIndex >= 0 && !bGameEnd )
			successActionItem[selectIndex].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		
		// count equals 1 only on the first button hit, so the exit action fires once.
		if( count == 1 )
		{
			exitActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	
	
	/// <summary>
	/// Clears every stored choice and the write position in the shared info box.
	/// </summary>
	public void InitDecorationInfo()
	{
		info.ResetData();
	}
	
	
	
}
