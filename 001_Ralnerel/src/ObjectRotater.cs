/*
 * Rocks the object about z between its start angle plus angle and minus angle. Once rotateStart is
 * set, Update starts the cycle a single time, guarded by startKey. Each iTween RotateTo names the
 * other method as its completion callback, so the two keep calling each other. RotateStop breaks
 * the chain, turns back to the start angle and switches LoopAudio off.
 */
using UnityEngine;

public class ObjectRotater : MonoBehaviour {
	
	public bool rotateStart;
	public bool startKey;
	
	public Vector3 originAngle;
	public float angle;
	public float speed;
	public iTween.EaseType easeType;
	public GameObject LoopAudio;
	
	
	// Use this for initialization
	void Start () {
		originAngle = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		if(rotateStart){
			if(!startKey){
				startKey = true;
				StartRotate();
			}
		}
	}
	
	void RotateStop(){
		iTween.Stop(gameObject);
		
		if(LoopAudio != null)
			LoopAudio.SetActive(false);
		
		iTween.RotateTo(gameObject, iTween.Hash("z", originAngle.z ,"speed", speed, 
			"easeType", easeType));
	}
	
	void StartRotate(){
		if(LoopAudio != null)
			LoopAudio.SetActive(true);
		
		iTween.RotateTo(gameObject, iTween.Hash("z", originAngle.z + angle ,"speed", speed, 
			"easeType", easeType, 
			"oncomplete", "StartRotate_Reciver", 
			"oncompletetarget", gameObject));
	}
	
	void StartRotate_Reciver(){
		iTween.RotateTo(gameObject, iTween.Hash("z", originAngle.z - angle ,"speed", speed, 
			"easeType", easeType, 
			"oncomplete", "StartRotate",  
			"oncompletetarget", gameObject));
	}
	
	void objectFlip(){
		renderer.material.mainTextureScale = 
			new Vector2(renderer.material.mainTextureScale.x * -1, renderer.material.mainTextureScale.y);
	}
}
