/*
 * Handles choosing an instrument once EnableTouch has run. A mouse press raycast from targetCamera
 * onto the flute or guitar icon (matched by name) turns touch off, sends the icon a zoom message,
 * tells the game manager the choice (0 flute, 1 guitar), shows its dialog and saves it in
 * PlayerPrefs. While touch is on, the wait dialog is reactivated every 10 seconds.
 */
using UnityEngine;

public class SelectSceneGameMng : MonoBehaviour {
	public GameObject uiPlane;													//UI판
	public GameObject waitDialog;												//대기대사 오브젝트
	
	public GameObject fluteDialog;												//플룻대사
	public GameObject guitarDialog;												//기타대사
	
	public Camera targetCamera;													//터치대상 카메라
	public GameObject gameManager;												//게임매니저	
	
	private GameObject targetObj;
	private bool bTouch;
	private Ray ray;
	private RaycastHit hit;
	
	void Start () {
		// The UI plane slides in from y = 2 over 0.6 s after a 1 s delay.
		iTween.MoveFrom(uiPlane.gameObject, iTween.Hash("y", 2f, "time", .6f, "delay", 1));
	}
	
	void Update () {
		if(bTouch)
			if (Input.GetMouseButtonDown (0)) {
				ray = targetCamera.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit, 50)) {
					
					if(Time.timeScale == 0) return;
					targetObj = hit.transform.gameObject;
					
					if(targetObj.name == "fluteIcon") {
						// Turning touch off first blocks a second choice and cancels the repeating
						// wait-dialog call.
						DisableTouch();
						targetObj.gameObject.SendMessage("ZoomInOut");
						gameManager.SendMessage("SetMusical", 0);
						fluteDialog.SetActive(true);
						
						PlayerPrefs.SetString("epS201C3_Choice_Music", "flute");
					}
					else if(targetObj.name == "guitarIcon") {
						DisableTouch();
						targetObj.gameObject.SendMessage("ZoomInOut");
						gameManager.SendMessage("SetMusical", 1);
						guitarDialog.SetActive(true);
						
						PlayerPrefs.SetString("epS201C3_Choice_Music", "guitar");
					}
				}
			}
	}
	
	void EnableTouch () {
		bTouch = true;
		
		// Fires first after 10 s, then every 10 s until DisableTouch calls CancelInvoke.
		InvokeRepeating("WaitDialog", 10, 10);
	}
	
	void DisableTouch () {
		bTouch = false;
		CancelInvoke();
	}
	
	void WaitDialog () {
		waitDialog.SetActive(true);
	}
}
