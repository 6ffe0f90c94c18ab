/*
 * Turns a circular drag around this object into handle rotation and a horizontal slide of
 * move_obj. Each drag frame takes the pointer's angle from originPosition and passes the change
 * since the last frame to PlayAnimation. PlayAnimation rotates the handle and shifts move_obj
 * within x ±0.7. SetTouchEnable and SetTouchDisable gate dragging, and release eases the handle
 * back to z = 0 with iTween.
 */
using UnityEngine;

[System.Serializable]
public class ep201C1_Controller_handle : MonoBehaviour{
	public 	GameObject	move_obj;
	public 	GameObject	handle;
	public 	Camera	cam;
	public 	float	angularSpeed 	= 0.01f;
	public 	float	moveSpeed 		= 0.001f;

	private Vector2	preVector; 
	private Vector2	curVector;
	private Vector2	originPosition;	
	private Vector3	crossVector;
	private Vector3	mousePosition;
	private Vector3	prePosition;	
	private float	rotation;	
	private Ray	ray;
	private RaycastHit	hit;
	private float	preRotation;
	private float	curRotation;
	private bool	bMousePress;
	private bool	bActionStart;
    public void Start () {
    	originPosition	= (Vector2)gameObject.transform.position;
    }

	public void OnMouseDown(){
        if(Time.timeScale == 0) return;    	

		curVector = (Vector2)(Input.mousePosition - (Vector3)originPosition);
		bMousePress	= true;
	}
	public void OnMouseUp(){
        if(Time.timeScale == 0) return;    	
		iTween.RotateTo(handle,iTween.Hash("z", 0,"time",0.5f));
	}
	public void OnMouseDrag(){
        if(Time.timeScale == 0) return;    	

		if(!bActionStart)
			return ;
		prePosition		= mousePosition;
        mousePosition 	= cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -cam.transform.position.z));

		
		preVector 	= curVector;
		curVector	= (Vector2)(mousePosition - (Vector3)originPosition);
		
		preVector 	= preVector.normalized;
		curVector 	= curVector.normalized;
        
        preRotation	= rotation;
        // Atan gives an angle in radians within ±90°, which 57.29578 converts to degrees.
        rotation 	= Mathf.Atan(curVector.y / curVector.x);
        rotation	*= 57.29578f;
        
		// The first drag frame after a press only records an angle, and any change of sign, such
		// as the jump from +90° to -90°, is skipped instead of applied as a large step.
		if(bMousePress || (rotation*preRotation < 0))
			bMousePress	= false;
		else
	        PlayAnimation(rotation-preRotation);
	}
	public void PlayAnimation(float rotation){
		// With default speeds, a 5° turn shifts move_obj by 0.005 and turns the handle by 0.05°; a
		// step that would take move_obj past ±0.7 is dropped entirely.
		float disPlance	= move_obj.transform.position.x-rotation*moveSpeed;
		if(disPlance < -0.7f || disPlance > 0.7f)
			return;
		Vector3 handleAngles	= handle.transform.eulerAngles;
	    handleAngles.z	+= rotation*angularSpeed;
	    handle.transform.eulerAngles	= handleAngles;
	    
	    Vector3 movePosition	= move_obj.transform.position;
	    movePosition.x -=rotation*moveSpeed;
	    move_obj.transform.position	= movePosition;
	    
	    // Refreshes the centre from this object's position for the next angle.
	    originPosition	= (Vector2)gameObject.transform.position;
    }
    public void SetTouchEnable(){
    	bActionStart	= true;
    }
    public void SetTouchDisable(){
    	bActionStart	= false;
    }
}
