/*
 * Completes a check step when the player touches or holds the mouse over this object, or in multi
 * mode over each of checkCollisionItems, but only while the shared coin state is selected. Update
 * raycasts from the pointer each frame until bStopProcess is set, and CheckProcess judges the hit.
 * Success hides the object and reports through the base SuccessStep. ResetData reactivates every
 * collision item and zeroes the count.
 */
using UnityEngine;

[System.Serializable]
public class RefuelRobotChecker : CbCheckItemBase{
	public 	Camera	cam;
	public 	bool	bMultiMode;
	
	public 	GameObject[]	checkCollisionItems;
	
	private int	count_CheckItem;
	
	
	private Ray	ray;
	private RaycastHit	hit;
	private Transform	camTransform;

	private CoinStateManager	instance;
    // Use this for initialization
    public override void Awake(){
    	base.Awake();
        if(!cam)
            cam	= Camera.main;
        if (!cam) {
            Debug.LogError("Can't find camera tagged MainCamera");
        }else{
            camTransform	= cam.transform;	
            instance	= CoinStateManager.GetInstance();
        }        
    }	
	public override void ResetData() {
		base.ResetData();
		count_CheckItem	= 0;
		for(int i = 0 ; i < checkCollisionItems.Length ; ++i )
			checkCollisionItems[i].SetActive(true);		
	}
    public override void Update(){
    	if(bStopProcess)
    		return;

     	// Mobile platforms read the first touch while it begins or moves; other platforms read the
     	// held left mouse button.
     	if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            if (Input.touchCount > 0) {
                if (Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved) {
                    ray 		= cam.ScreenPointToRay(Input.touches[0].position);
                    if (Physics.Raycast(ray, out hit, 100)) {
                    	// Hits while paused are dropped.
                    	if(Time.timeScale == 0) return;
                        CheckProcess(hit);
                    }
                }
            }
        }else{
            if (Input.GetMouseButton(0)) {
                ray			= cam.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 100)) {
                	if(Time.timeScale == 0) return;
                    CheckProcess(hit);
                    
                }
            }
        }    
    }
    
    public override void CheckProcess(RaycastHit hit){
	    if(!bMultiMode){
	        if(hit.transform.gameObject == myGameObject){

		        // If no coin is held, the touch is ignored.
		        if(instance.GetState() == CoinStateManager.COIN_DONT_SELECT )
		        	return ;
		        // In order mode, miniGameItemScript decides whether this object is the expected
		        // next one, and a wrong one fails the step.
		        if(miniGameItemScript != null)
		        	if(miniGameItemScript.bOrderMode)
		        		if(miniGameItemScript.CheckOrderMode(myGameObject))
		        			SuccessStep();
		        		else
		        			FailStep();
		        	else
		        		SuccessStep();
	        }
	    }
	    else{
	        for(int i = 0 ; i < checkCollisionItems.Length ; ++i ){

		        // The activeSelf test skips hidden items, so each item counts once even while the
		        // pointer stays on it.
		        if(checkCollisionItems[i].activeSelf && hit.transform.gameObject == checkCollisionItems[i]){
			        if(instance.GetState() == CoinStateManager.COIN_DONT_SELECT ){		        	
			        	continue ;
			        }
			        checkCollisionItems[i].SetActive(false);
			        count_CheckItem++;
		        }
	        }
	        // Once every item has been hit, the whole step succeeds.
	        if(count_CheckItem == checkCollisionItems.Length)
	        	SuccessStep();
	    }
    }	
    
    public override void SuccessStep(){
    	base.SuccessStep();
    	myGameObject.SetActive(false);
    }
	public override void FailStep(){
		base.FailStep();
	}	    
}
