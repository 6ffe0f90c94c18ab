/*
 * Runs a sticker-decorating game over stage sticker sets and dolls, and each doll covers three
 * stages. HitObject, DragObject and ActionObject take the Transform being handled. An item dropped
 * inside the current doll's range is parented to the doll mesh, rescaled and counted. Five
 * placements, or a hit on check_Button, end the stage. stageCount and dollCount always point one
 * past the current stage and doll, so the code indexes with count - 1.
 */
using UnityEngine;

public class GameController_215C1 : MonoBehaviour {
	public Touch_Controller_Multi	touchController;
	public	WaitingMessage	waitingMessageObject;
	public	GameObject[]	stage;
	public	GameObject[]	dolls;
	public	GameObject		dialogGuide;
	public	GameObject		dialogComplete;
	public	GameObject[]	dollMeshObject;
	public	GameObject[]	stickerBG;		
	public	GameObject		checkButton;
			GameObject		hitObject;
	public	IntersectPoint_215C1[]	range;
	
	public GameObject	soundStickerDeco;
	public GameObject	soundStickerStart;
	public GameObject	soundStickerFail;
	
	int				stageCount;
	int				dollCount;	
	/// <summary>
	/// Number of items placed in the current stage; a successful placement adds one and a restored
	/// item removes one.
	/// </summary>
	int				checkCount;
	
	// Use this for initialization
	void Start () {
		touchController.transform.gameObject.SetActive(false);
		Invoke("NextStage", 1);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void HitObject(Transform t){
		bool isComplete = true;
		waitingMessageObject.WaitingStop();
		hitObject = t.transform.gameObject;
		// check_Button ends the stage at once; the next condition excludes it.
		if(t.name == "check_Button")		PreNextStage();
		if(t.name != "check_Button" && t.gameObject.GetComponent<ItemController_215C1>().Get_isComplete() == isComplete){
			// A completed item whose name matches the current stage object is restored through
			// RestoreTrasform and uncounted; any other completed item clears the touch
			// controller's hit object.
			if(t.name == stage[stageCount - 1].gameObject.name){
				t.SendMessage("RestoreTrasform");
				checkCount--;
			}else{
				touchController.Set_HitObject(null);
			}
		}
	}
	
	void DragObject(Transform t){
		// The guide line twinkles while the dragged position lies inside the current doll's range.
		if(range[dollCount - 1].ProcessIntersectPoint(t.gameObject.transform.position)){
			range[dollCount - 1].TwinkleStart();
		}else{
			range[dollCount - 1].TwinkleStop();
		}
	}
	
	void ActionObject(Transform t){
		range[dollCount - 1].TwinkleStop();
		
		if(range[dollCount - 1].ProcessIntersectPoint(t.gameObject.transform.position)){
			soundStickerDeco.SetActive(true);
			
			Vector3	addScale = new Vector3();
			Vector3	orgItemSize = t.gameObject.GetComponent<ItemController_215C1>().GetSuccessScale();
			Vector3	orgDollSize = dolls[dollCount - 1].gameObject.GetComponent<Doll_215C1>().GetZoomInScale();
			float	zPos =  t.gameObject.GetComponent<ItemController_215C1>().GetZPosition();
			
			// Gives the success size relative to the doll's zoomed scale, because the item is
			// about to become a child of the doll mesh. For example, success (1,1,1) on a doll
			// zoomed to (2,2,2) gives (0.5,0.5,0.5).
			addScale = new Vector3(orgItemSize.x / orgDollSize.x, orgItemSize.y / orgDollSize.y, orgItemSize.z / orgDollSize.z);
			
			t.gameObject.transform.parent = dollMeshObject[dollCount - 1].gameObject.transform;
			
			// On the doll named Rabbit, x between -1.4 and -1.25 is pushed out. Above -1.325 it
			// shifts +0.175 (for example, -1.3 goes to -1.125); otherwise it shifts -0.175.
			if("Rabbit" == dolls[dollCount - 1].gameObject.name){
				if(t.gameObject.transform.position.x > -1.4f){
					if(t.gameObject.transform.position.x < -1.25f){
						if(t.gameObject.transform.position.x > -1.325f){
							iTween.MoveBy(t.gameObject, iTween.Hash("x", 0.175f, "time", 0.5f));
						}else{
							iTween.MoveBy(t.gameObject, iTween.Hash("x", -0.175f, "time", 0.5f));	
						}
					}
				}
			}
			
			iTween.ScaleTo(t.gameObject, addScale, 0.5f);
			// A time of 0 sets the configured z immediately.
			iTween.MoveTo(t.gameObject, iTween.Hash("z", zPos, "time", 0f));
			t.gameObject.GetComponent<ItemController_215C1>().Set_Complete(true);
			checkCount++;
			waitingMessageObject.WaitingStart();
			
			// The check button appears after the first placement.
			if(!checkButton.active && checkCount > 0){
				checkButton.SetActive(true);
			}
		}else if(t.gameObject.name != "check_Button"){
			soundStickerFail.SetActive(true);
			
			t.gameObject.SendMessage("Goto_BasePosition");
			
			if(checkCount <= 0){
				checkButton.SetActive(false);
			}
		}
		hitObject = null;
		
		// Five placements advance without pressing the check button.
		if(checkCount >= 5)		PreNextStage();
	}
	
	void PreNextStage(){		
		StickerOut();
		checkButton.SetActive(false);
		
		if(stageCount < stage.Length){
			// After stages 3, 6 and so on, the current doll zooms out before the next doll
			// appears; in between, the next stage starts at once. When stage.Length is reached,
			// End runs without a zoom-out.
			if(stageCount == 0 || stageCount % 3 == 0){
				DollZoomOut();
			}else{
				NextStage();
			}
		}else{
			Invoke("End", 1);
		}
	}
			
	void NextStage(){
		// The first stage and each stage whose index is a multiple of 3 bring in the next doll,
		// with its sticker background and the guide dialog.
		if(stageCount == 0 || stageCount % 3 == 0){
			stickerBG[dollCount].SetActive(true);		
			dolls[dollCount++].SendMessage("StartShow");
			dialogGuide.SetActive(true);
		}
		
		if(stageCount < stage.Length){
			checkCount = 0;
			soundStickerStart.SetActive(true);		
			stage[stageCount++].BroadcastMessage("Goto_BasePosition", SendMessageOptions.DontRequireReceiver);
		}else{
			Invoke("End", 1);	
			
		}
	}
	
	void StickerOut(){
		stage[stageCount-1].BroadcastMessage("DisableCollider", SendMessageOptions.DontRequireReceiver);
		stage[stageCount-1].BroadcastMessage("Goto_EndPosition", SendMessageOptions.DontRequireReceiver);
		checkButton.SetActive(false);
	}
	
	void DollZoomOut(){
		touchController.transform.gameObject.SetActive(false);
		dolls[dollCount - 1].SendMessage("DisableIntersectRange", SendMessageOptions.DontRequireReceiver);
		dolls[dollCount - 1].SendMessage("ZoomOut", SendMessageOptions.DontRequireReceiver);
		// Gives ZoomOut's tweens time to finish before the next doll starts.
		Invoke("NextStage", 3);
	}
	
	void DollOut(){
		dolls[dollCount - 1].SendMessage("Goto_EndPosition", SendMessageOptions.DontRequireReceiver);
	}
		
	void End(){
		// Only the first three dolls are kept across scene loads, so dolls needs at least three
		// entries.
		DontDestroyOnLoad(dolls[0].gameObject);
		DontDestroyOnLoad(dolls[1].gameObject);
		DontDestroyOnLoad(dolls[2].gameObject);
		dialogComplete.SetActive(true);
	}
}
