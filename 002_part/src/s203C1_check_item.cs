/*
 * Detects a touch beginning on iOS or Android, or a mouse press elsewhere, and raycasts from cam.
 * If the hit object's name matches a button name, it plays buttonSound and sends Move to
 * controller with LEFT (0) or RIGHT (1). Input is ignored while Time.timeScale is 0.
 */
using UnityEngine;

[System.Serializable]
public class s203C1_check_item : MonoBehaviour {	
	
	Ray ray;
	RaycastHit hit;

	/// <summary>
	/// These values must match the direction check in the receiver's Move;
	/// s203C1_controller_move_charactor uses the same 0 and 1.
	/// </summary>
	int LEFT = 0;
	int RIGHT = 1;
	
	public Camera cam;
	
	public string name_LeftButton;
	public string name_RightButton;

	public GameObject controller;

	public AudioSource buttonSound;
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) 
		{
			if (0 < Input.touchCount) {
				if (Input.touches [0].phase == TouchPhase.Began) 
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
		else {
			if ( Input.GetMouseButtonDown(0) )
			{
				ray = cam.ScreenPointToRay(Input.mousePosition);
				// The mouse ray reaches 1000 units, while the touch ray reaches only 100.
				if(Physics.Raycast(ray,out hit,1000f)) {
					if( Time.timeScale == 0 )
						return;
					CheckProcess(hit);
				}
			}
		}
	}
	

	
	public virtual void CheckProcess(RaycastHit hit)
	{
		// Buttons are matched by object name, so any object with the same name acts as that
		// button. If both names are equal, the right button wins because it is checked first.
		string hit_name = hit.transform.gameObject.name;
		if( hit_name == name_RightButton )
		{
			buttonSound.Play();
			controller.SendMessage("Move",RIGHT,SendMessageOptions.DontRequireReceiver);
		}
		else if( hit_name == name_LeftButton )
		{
			buttonSound.Play();
			controller.SendMessage("Move",LEFT,SendMessageOptions.DontRequireReceiver);
		}

	}
	
}
