/*
 * Lets the player drag target across the X/Y plane with the mouse. A press that raycasts onto
 * target starts the drag, the object follows the cursor while keeping its own Z, and release ends
 * it. Press, looping drag and release sounds play along the way, and the guide effect hides while
 * dragging. GameEnd, sent by Controller_clean_room_game, stops every sound and deactivates this
 * object.
 */
using UnityEngine;

public class Drag_item_S202_C1 : MonoBehaviour {
	
	public Camera cam;
	public GameObject target; 													//드래그 대상
	public GameObject eff_guide;
	
	public AudioSource se_drag;
	public AudioSource se_press;
	public AudioSource se_release;
	
	private bool mouseState;
	private Vector3 MousePos; 
	private Vector3 OrignPos;
	
	void Start () {
		if(target == null) target = gameObject;
		OrignPos = target.transform.position;
	}
	
	void Update () {		
		if(Input.GetMouseButtonDown(0) && CheckClickItem()) {
			mouseState = true;
			se_press.Play();	
			
			eff_guide.SetActive(false);
		}
		
		if(Input.GetMouseButtonUp(0) && mouseState) {
			mouseState = false;
			
			se_release.Play();
			se_drag.Stop();
			
			eff_guide.SetActive(true);
		}
		
		if(mouseState) {
			// The drag loop starts only once the press sound has finished, and is not restarted
			// while it is playing.
			if(!se_press.isPlaying && !se_drag.isPlaying)
				se_drag.Play();
				
			// Using the negated camera Z as depth puts the point on the plane z = 0 for a camera
			// facing +Z; e.g. a camera at z = -10 gives depth 10.
			MousePos = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 
															Input.mousePosition.y, 
															-cam.transform.position.z));
			
			target.transform.position = new Vector3(MousePos.x, MousePos.y, target.transform.position.z);
		}
	}
	
	public bool CheckClickItem() {
		RaycastHit hit = new RaycastHit();
	    Ray ray = cam.ScreenPointToRay (Input.mousePosition);
	    if (Physics.Raycast (ray, out hit, 20.0f)){
	        if(Time.timeScale == 0) return false; 
	    	if (target == hit.transform.gameObject) return true;				//드래그 대상 터치
	    }
	    return false;
    }
    
    public void GameEnd() {
    	eff_guide.SetActive(false);
    	se_press.Stop();
    	se_drag.Stop();
		se_release.Stop();
    	gameObject.SetActive(false);
    }
}
