/*
 * Lets the player pick up an object with the mouse, drag it in the x/y plane and have it snap back
 * on release. The shared coin state is set to selected while any object other than checker is
 * held. GetClickedObject records the hit object's start position, which the release restores, and
 * the object's pressed and normal child visuals are swapped while it is held.
 */
using UnityEngine;

[System.Serializable]
public class CoinDragGameChecker : MonoBehaviour{
	public 	Camera	cam;
	public 	GameObject	checker;
	public 	AudioSource	press_sound;
	
	
	
	private GameObject	target;
	private bool	_mouseState;
	private Vector3	MousePos;		
	private Ray	ray;
	private RaycastHit	hit;
	private Vector3	OrignPos;
	private CoinStateManager	instance;
	
	
	    // Use this for initialization
    public void Start() {
	    if(!cam)
		    cam = Camera.main;
		    
        _mouseState = false;
        instance	= CoinStateManager.GetInstance();
    }
    
    public void Update () {
	    if(Input.GetMouseButtonDown(0)) { 	
	        target 	= GetClickedObject();
	        // Clicking checker or empty space, or clicking while paused, leaves no coin selected.
	        if(target == checker || target == null){
	        	_mouseState = false;
	        	instance.SetState(CoinStateManager.COIN_DONT_SELECT);
	        }
	        else{
		        press_sound.Play();
		        _mouseState = true;
		       	instance.SetState(CoinStateManager.COIN_SELECT);
		        Debug.Log("target :"+target);
		        target.transform.Find("press").gameObject.SetActive(true);
		        target.transform.Find("normal").gameObject.SetActive(false);
	        }
	    }
	    if(Input.GetMouseButtonUp(0)) { 
	   		_mouseState = false;
	   		if(target != null)
	   			target.transform.position 	= OrignPos;	
	   		instance.SetState(CoinStateManager.COIN_DONT_SELECT);
	   		if(target != null){
				target.transform.Find("press").gameObject.SetActive(false);
			    target.transform.Find("normal").gameObject.SetActive(true);	        	
			}
		}
	    if(_mouseState){
	        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
	
	        // A depth of minus the camera z puts the point at world z 0 for a camera on the
	        // negative z side; the target keeps its own z.
	        MousePos = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -cam.transform.position.z));
	        target.transform.position 	= new Vector3(MousePos.x, MousePos.y , target.transform.position.z);	
	    }	
    }   
       
    public GameObject GetClickedObject()
	{
		RaycastHit hit;
		GameObject target = null;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		// Only colliders within 20 units of the camera can be picked.
		if(Physics.Raycast(ray, out hit, 20)){
			if(Time.timeScale == 0) return null;
			target = hit.collider.gameObject;
			OrignPos	= target.transform.position;		
		}
		return target;
	}   
	public void SetTargetDisalbe(){
		target.SetActive(false);
	}
}
