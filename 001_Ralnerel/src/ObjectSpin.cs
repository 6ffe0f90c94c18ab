/*
 * Spins the object with iTween RotateBy, which multiplies Axis by 360, so Axis counts turns per
 * cycle at the set speed. StartAction loops linearly and AmountAction plays once with ease-out,
 * and every start first stops any running tween. isRotate records whether a spin is on, and Update
 * consumes the inspector Test flags to trigger play, restart, stop, reset and smooth stop.
 */
using UnityEngine;

public class ObjectSpin : MonoBehaviour {
	public float speed;
	public Vector3 Axis;
	public bool AwakePlay;
	
	
	Vector3 originRotation;
	
	bool isRotate;
	
	
	public bool TestRotationPlay;
	public bool TestRotationStop;
    public bool TestAmountAction;  
	public bool TestReset;
	public bool TestSmoothStop;
	
	
	// Use this for initialization
	void Start () {
		originRotation = transform.eulerAngles;
		
		if(AwakePlay){
			StartAction();
		}
	}
	
	void StartAction(){
		isRotate = true;
		iTween.Stop(gameObject);
		iTween.RotateBy(gameObject, 
		                iTween.Hash("x",Axis.x,"y",Axis.y,"z",Axis.z,"speed",speed,"easeType",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
	}
	
    void AmountAction(){
		isRotate = true;
        iTween.Stop(gameObject);
        iTween.RotateBy(gameObject, 
            iTween.Hash("x",Axis.x,"y",Axis.y,"z",Axis.z,"speed",speed,"easeType",iTween.EaseType.easeOutSine,"looptype",iTween.LoopType.none));
    }  
	
	void StopAction(){
		isRotate = false;
		iTween.Stop(gameObject);
	}
	
	void SmoothStopAction(){
		int x=0;
		int y=0;
		int z=0;
		float time =0f;
		
		// Reuses the running tween's duration for the final ease. With no tween on the object,
		// time stays 0.
		if(gameObject.GetComponent<iTween>()!=null){
			time = gameObject.GetComponent<iTween>().time;
		}
		
		if(Axis.x>0){
			x = 90;
		}else if(Axis.x<0){
			x = -90;
		}else if(Axis.x==0){
			x = 0;
		}
		if(Axis.y>0){
			y = 90;
		}else if(Axis.y<0){
			y = -90;
		}else if(Axis.y==0){
			y = 0;
		}
		if(Axis.z>0){
			z = 90;
		}else if(Axis.z<0){
			z = -90;
		}else if(Axis.z==0){
			z = 0;
		}
		// The finishing rotation adds one more Axis worth of turns, eased out over that duration
		// after the current spin is stopped.
		Vector3 fillAmount = new Vector3(Axis.x,Axis.y,Axis.z);
		StopAction();
		iTween.RotateBy(gameObject, 
			iTween.Hash("amount",fillAmount,"time",time,"easeType",iTween.EaseType.easeOutQuad,"looptype",iTween.LoopType.none));
		
	}
	void ResetAction(){
		StopAction();
		transform.eulerAngles = originRotation;
	}
	
	// Update is called once per frame
	void Update () {
		if(TestRotationPlay&&!isRotate){
			TestRotationPlay = false;
			StartAction();
		}else if(TestRotationPlay&&isRotate){
			TestRotationPlay = false;
			StopAction();
			StartAction();
		}
		
		if(TestRotationStop&&isRotate){
			TestRotationStop = false;
			StopAction();
		}else if(TestRotationStop&&!isRotate){
			// A stop request while idle is simply cleared.
			TestRotationStop = false;
		}
		
		if(TestReset){
			TestReset = false;
			ResetAction();
		}
		
		if(TestSmoothStop){
			TestSmoothStop = false;
			SmoothStopAction();
		}
		
        if(TestAmountAction)
        {
            TestAmountAction = false;
		  	AmountAction();
        }
	}
}
