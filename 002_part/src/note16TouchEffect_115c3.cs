/*
 * Spawns a one-second effect object at the camera-side point of a screen ray. This happens where
 * the user clicks on a GameController-tagged collider, or in auto-play at random screen points
 * every 0.9 seconds.
 */
using UnityEngine;

[System.Serializable]

public class note16TouchEffect_115c3 : MonoBehaviour {
    
	public GameObject fxObj;
	public Camera musicEffect2DCamera;
	public bool autoPlay = false;
	public virtual void Start () {
	// The repeat is set up only here, so calling autoPlayEnable later does not start auto-play by
	// itself.
	if(autoPlay) InvokeRepeating("randomPlay", 0.5f, 0.9f);
	}
	
	public virtual void Update () {
	if(Input.GetMouseButtonDown(0) && !autoPlay) PlayEffect(Input.mousePosition);
	}
	
	public virtual void PlayEffect (Vector3 v) {
	RaycastHit hit = new RaycastHit();
	GameObject FxGO = null;
	Ray ray = musicEffect2DCamera.ScreenPointToRay(v);   
        if (Physics.Raycast(ray, out hit, 100) && !autoPlay) {
        	
             if(hit.transform.gameObject.tag == "GameController"){
             FxGO  = Instantiate(fxObj, ray.origin, Quaternion.identity) as GameObject;
             FxGO.transform.parent = gameObject.transform;
             
             Destroy ( FxGO, 1);
             }
       	}

      	else if (autoPlay){
      		FxGO  = Instantiate(fxObj, ray.origin, Quaternion.identity) as GameObject;
      		FxGO.transform.parent = gameObject.transform;
             
            Destroy ( FxGO, 1);
		}
      
	}
	
	 public virtual void randomPlay(){
	 Vector3 v = new Vector3();
	 if(autoPlay)
	 {
	 	// Auto points keep a margin of 350 pixels in x and 200 in y; on a 1280 by 720 screen, x
	 	// falls in 350 to 929 and y in 200 to 519.
	 	v.x = Random.Range(350, Screen.width-350);
		 v.y = Random.Range(200, Screen.height -200);
		 v.z = 0;
	 }
	 else 
	 {
		 v.x = Random.Range(0, Screen.width);
		 v.y = Random.Range(0, Screen.height);
		 v.z = 0;
	 }
	 
	 PlayEffect(v);
	 }
	
	 // 자동으로 재생수준 설정
	 public virtual void autoPlayEnable()
	 {
	 autoPlay = true;
	 }
	 
	 public virtual void autoPlayDisable()
	 {
	 autoPlay = false;
	 }
		
}
