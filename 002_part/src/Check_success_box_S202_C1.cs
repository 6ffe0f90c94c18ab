/*
 * Detects a tap on this box's checkItem with a raycast from the assigned camera and passes the box
 * index to Controller_classify_game. On Android and iOS a tap is a touch that ends or is
 * cancelled; elsewhere it is a left mouse release. The controller then judges the box against the
 * item picked earlier.
 */
using UnityEngine;

public class Check_success_box_S202_C1 : MonoBehaviour {
	
	public Controller_classify_game minigameMgr;
	public int index = 0;
	public GameObject checkItem;

	public Camera cam;

	private string bennyItem = "Object_benny";
	private string trash = "Object_trash";
	
	private Ray ray;
	private RaycastHit hit;
	private GameObject particleClone;



	
	void Start () {
	
	}
	
	void Update () {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			// Only the first touch is examined.
			if(Input.touchCount > 0)
			if(Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
			{
				ray = cam.ScreenPointToRay(Input.touches[0].position);
	            if (Physics.Raycast (ray, out hit, 100)){
	                if(Time.timeScale == 0) return;
					CheckProcess(hit);
	            }
			}
		}
		else if (Input.GetMouseButtonUp (0)) {
			ray = cam.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 100)){
				if(Time.timeScale == 0) return;
				CheckProcess(hit);
			}
		}
	}
	
	public void CheckProcess (RaycastHit hit) {
		Debug.Log("hit. : "+hit.transform.gameObject);
		// The controller treats index 0 as the waste basket and 1 as the toy box.
		if(hit.transform.gameObject == checkItem) minigameMgr.SetSelectBoxIndex(index);
	}
}
