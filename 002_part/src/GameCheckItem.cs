/*
 * Succeeds once collisionItem has stayed inside this trigger for longer than limitTime seconds
 * while the hose is selected. OnTriggerEnter starts timing and shows touchEffect, and any trigger
 * exit stops it. Update adds frame time while collisionItem is active, and success hides this
 * object.
 */
using UnityEngine;

[System.Serializable]
public class GameCheckItem : CbCheckItemBase{
	
	
	public 	Camera	cam;
	public 	GameObject	collisionItem;
	public 	float	limitTime		= 2;
	public 	GameObject	touchEffect;
	
	private int	count_CheckItem;
	private float	holdTime;
	
	
	private Ray	ray;
	private RaycastHit	hit;
	private Transform	camTransform;
	    private HoseStateManager	instance;
	private bool	bDragStop		= true;
	
    // Use this for initialization
    public override void Awake(){
    	base.Awake();
        if(!cam)
            cam	= Camera.main;
        if (!cam) {
            Debug.LogError("Can't find camera tagged MainCamera");
        }else{
            camTransform	= cam.transform;	
            instance	= HoseStateManager.GetInstance();
        }  
    }	
	public override void ResetData() {
		base.ResetData();
		count_CheckItem	= 0;
		holdTime	= 0;
	}
    public override void Update(){
    	if(bDragStop)
    		return;
    	
    	if(!collisionItem.active) {
    			this.touchEffect.SetActive(false);
        		return;
    	}
    	else{
    		this.touchEffect.SetActive(true);
    		// holdTime is cleared only in ResetData, so time from separate contacts adds up toward
    		// limitTime.
    		holdTime	+= Time.deltaTime;
    		if(holdTime > limitTime)
    			{
    				SuccessStep();
    			}
    	}
    }
    public override void OnTriggerEnter (Collider other){  
    	if(other.gameObject == collisionItem && instance.GetState() == HoseStateManager.HOSE_SELECT){
    		bDragStop	= false;
    		this.touchEffect.SetActive(true);
    	}
    } 
    public override void OnTriggerExit (Collider other){  
    	// Any collider leaving stops timing, not only collisionItem.
    	bDragStop	= true;
    	this.touchEffect.SetActive(false);
    }  
    public override void SuccessStep(){
    	base.SuccessStep();
        	this.gameObject.SetActive(false);
    }
	public override void FailStep(){
		base.FailStep();
	}		   
	public override void SetDragStop(){ //From Outside
		bDragStop 	= true;
	}	
	public override void SetDragStart(){
		bDragStop 	= false;
	} 
}
