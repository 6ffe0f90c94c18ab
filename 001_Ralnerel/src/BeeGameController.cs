/*
 * Runs the matching game: a press picks a bee by raycast, FixedUpdate drags it under the cursor
 * and pulses whichever hive lies beneath, and the release either sends the bee off on a myChar
 * match or tweens it back to where it was picked up. The fields target, originPos, offset and
 * scrSpace carry the drag from press to release, while isMovealbe and isDragAble gate the
 * dragging. Hives are paused with stop on press and resumed with start on release through
 * SendMessage, and four matches bring up endingDialog.
 */
using UnityEngine;
using System.Collections;

public class BeeGameController : MonoBehaviour {

	GameObject target;
	Vector3 touchPos;

	public Camera targetCamera;
	public Hive[] hives;
	public GameObject startDialog;
	public GameObject endingDialog;
	public GameObject missDialog;
	public GameObject GuideTouch;
	public Hive shakeInHive;
	Vector3 scrSpace;
	Vector3 offset;
	
	Vector3 originPos;
	
	public AudioSource snd_touch;
	public AudioSource snd_dragStart;
	public AudioSource snd_dragIng;
	public AudioSource snd_dragEnd;
	public AudioSource snd_Right;
	public AudioSource snd_Fail;
	
	GameObject hiveMatch;
	public GameObject Eff_touch;
	// Use this for initialization
	void Start () {
		isMovealbe = false;
		isDragAble = false;
		isTouchAble = true;

		moveTrigger = false;
		sucsessCount = 0;
		StartCoroutine("PlayStartDialog", 0.5f);
	}
	
	bool isMovealbe;
	bool isDragAble;
	bool isTouchAble;

	bool moveTrigger;
	int sucsessCount;

	public string tempChar;
	// Update is called once per frame
	void Update () {
		// All input is ignored while isTouchAble is false; touchEnable sets it back once a
		// returned bee has finished turning.
		if(!isTouchAble){
			return;
		}
		if(Input.GetMouseButtonDown (0))
		{
			if(GuideTouch.activeSelf){
				GuideTouch.SetActive(false);
			}
			hivesResetWaitTime();
			// The touch effect is placed 2 units in front of the main camera at the cursor, while
			// the raycast that picks the target uses targetCamera.
			Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 2.0f);
			Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
			GameObject tempEff = Instantiate(Eff_touch, wp, Quaternion.identity) as GameObject;
			tempEff.SetActive(true);
			target = GetTouchObject();
			if(target != null)
			{
				foreach(Hive tempHive in hives){
					tempHive.SendMessage("stop");
				}
				Bee tempBee = target.GetComponent<Bee>();
				Hive tempHive_T = target.GetComponent<Hive>();
				if(tempBee != null){
					// Turning off the collider of the bee and of its bee_sellpot child lets the
					// raycasts through the cursor during the drag reach the hive under the bee
					// instead of the bee itself.
					target.collider.enabled = false;
					target.transform.FindChild("bee_sellpot").collider.enabled = false;
					Debug.Log("====>>>>>>Bee press");
					isDragAble = true;

					isMovealbe = true;
					originPos = target.transform.position;

					scrSpace = Camera.main.WorldToScreenPoint(target.transform.position);
					// The grab offset keeps the touched point of the bee under the cursor;
					// scrSpace.z holds the bee's screen depth so the drag stays in that plane.
					offset = target.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, scrSpace.z));
					tempBee.SendMessage("enableMoveEff");
					tempBee.pressBee();
					tempBee.touchDialog.SetActive(true);
					// The 180 degree turn made here is undone on release before the bee is checked
					// against a hive.
					target.transform.Rotate(0,180,0);
					iTween.ScaleTo(target, iTween.Hash("x",2f,"y",2f,"z",2f, "time",1f, "looptype",iTween.LoopType.none, "easetype", iTween.EaseType.easeOutExpo));
				}
				else if(tempHive_T != null){
					Debug.Log("====>>>>>>Hive press");
				}
			}
		}
		
		if(Input.GetMouseButtonUp (0))
		{
			// Shrinks any hive pulse left over from the drag before the drop is judged.
			scaleCheckAndAction();
			if (target != null) 
			{
				foreach (Hive tempHive in hives) {
					tempHive.SendMessage ("start");
				}
				Bee tempBee = target.GetComponent<Bee> ();
				Hive tempHive_T = target.GetComponent<Hive> ();
				
				GameObject saveTarget = target;
				
				// saveTarget keeps the object for the rest of the release while target is cleared
				// for the next press.
				target = null;
				
				if (tempBee != null) {
					Debug.Log ("====>>>>>>Bee release");
					tempBee.releaseBee ();
					snd_dragIng.Stop ();
					snd_dragIng.loop = false;
					tempChar = string.Empty;

					StopCoroutine ("delayMove");
					saveTarget.transform.Rotate(0, 180,0);
					isDragAble = false;
					isMovealbe = false;
					// The collider stays off during the return tween and is switched on again in
					// BeeEffDisable; on a match that never runs, so a placed bee cannot be picked
					// again.
					saveTarget.collider.enabled = false;
					hiveMatch = null;
					hiveMatch = GetHiveObject ();
					if (hiveMatch != null) {
						Debug.Log (hiveMatch.name);
						Hive tempSelectHive = hiveMatch.GetComponent<Hive> ();
						if (tempSelectHive != null) {
							// A match plays the first right effect, shows the second 2 s later,
							// sends the bee off through rightDialogActive, and returns before the
							// return-to-origin code below. After the fourth correct drop, the
							// ending dialog opens 2 s later.
							if (tempBee.myChar.Equals(tempSelectHive.myChar)) {
								scaleCheckAndAction();
								snd_Right.Play();
								tempSelectHive.SendMessage("activeRightEff_01");
								StartCoroutine("delayAfterHeartEff", tempSelectHive);
								Debug.Log ("Congratulation!! is Collect!!");
								tempBee.SendMessage ("rightDialogActive", SendMessageOptions.DontRequireReceiver);
								sucsessCount++;
								if (sucsessCount >= 4) {
									StartCoroutine ("PlayEndingDialog", 2);
								}
								
								return;
							} else if (tempSelectHive != null) {
								// A wrong hive shakes and shows missDialog, then falls through to
								// the same return as a drop on no hive.
								scaleCheckAndAction();
								tempSelectHive.SendMessage ("missAlertAction");
								missDialog.SetActive (true);
							}
						}
					}
					hivesStart();
					snd_dragEnd.Play();
					returnBee(saveTarget);
					// The bee goes back to originPos over 1 s; BeeEffDisable then receives the bee
					// as its parameter and restores its colliders.
					iTween.MoveTo(saveTarget, iTween.Hash("x",originPos.x,"y",originPos.y,"z",originPos.z,
					                                       "time",1f, "looptype",iTween.LoopType.none, "easetype", iTween.EaseType.linear, "oncomplete", "BeeEffDisable", "oncompletetarget", gameObject, "oncompleteparams", saveTarget));

				} else if (tempHive_T != null) {
					Debug.Log ("====>>>>>>Hive release");
					Debug.Log ("myChar Chlick : " + tempHive_T.myChar);
					
					tempHive_T.DialogActive ();
					// A tap on a hive opens its dialog and plays one non-looping pulse of its
					// ActionChild up to scale 1.
					dragReaction (tempHive_T.ActionChild, 1f, false);

				} else {
					// Any other hit, such as a child part of a bee, opens the dialog of the Bee on
					// its parent; a parent without a Bee ends the release here.
					string[] seperator = saveTarget.name.Split('_');
					if(seperator != null){
						Bee parentBee = saveTarget.transform.parent.GetComponent<Bee>();
						if(parentBee == null){
							return;
						}
						parentBee.DialogActive();
					}
				}
			}
		}
	
	}

	void FixedUpdate(){
		if(isMovealbe && isDragAble){
			
			// The cursor is projected at the depth saved on press and shifted by the grab offset,
			// so the bee moves in the same plane.
			Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scrSpace.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset; 
			if(isDragAble && curPosition-target.transform.position != Vector3.zero ){
				Quaternion look = Quaternion.LookRotation(curPosition-target.transform.position);
				// Zeroing x and z of the rotation toward the new position keeps only the turn
				// about the vertical axis; the slerp at Time.deltaTime * 8 eases the bee toward
				// that heading instead of snapping.
				look.x = 0;
				look.z = 0;
				if(!Equals(look,Quaternion.identity)){
					target.transform.rotation = Quaternion.Slerp(target.transform.rotation, look, Time.deltaTime * 8);
				}
			}

			
            target.transform.position = new Vector3(curPosition.x, curPosition.y, curPosition.z);
			GameObject tempHiveGUI = GetHiveObject();

			
			
			if(tempHiveGUI != null)
			{
				Hive tempHive = tempHiveGUI.GetComponent<Hive>();
				
				// tempChar remembers the hive last reacted to, so the looping 1.3 pulse and its
				// sound start once per hive entered, not on every physics step. moveTrigger does
				// the same when the ray moves onto an object with no Hive. When the ray hits
				// nothing, neither branch runs and tempChar keeps its value.
				if(tempHive != null && !tempHive.myChar.Equals(tempChar)){
					scaleCheckAndAction();
					tempChar = tempHive.myChar;
					dragReaction(tempHive.ActionChild, 1.3f, true);
					Debug.Log(tempHive.myChar);
					tempHive.playReactionSound();
					moveTrigger = false;
				}else if(tempHive == null && moveTrigger == false)
				{
					Debug.Log("un SelectedHive");
					tempChar = string.Empty;
					moveTrigger = true;
					scaleCheckAndAction();
				}
			}
		}
	}

	void scaleCheckAndAction(){
		foreach (Hive tempHive in hives) {
			// Only hives whose own transform scale x exceeds 1 get their ActionChild tweened back
			// to scale 1 over 1 s.
			if(tempHive.transform.localScale.x > 1){
				returnDragReaction(tempHive.ActionChild);
			}
		}
	}
	
	void dragReaction(GameObject obj, float scale, bool isLoop){
		iTween.LoopType loop;
		if(isLoop){
			loop = iTween.LoopType.loop;
		}else{
			loop = iTween.LoopType.none;
		}
		
		Vector3 temp = obj.transform.localScale;
		Debug.Log(temp);
		// Each reaction starts from half scale, so the elastic ease up to the target scale (1.3
		// while dragging, 1 on a tap) reads as a pop.
		obj.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		iTween.ScaleTo(obj, iTween.Hash("x",scale,"y",scale,"z",scale, "time",0.7f, "looptype",loop, "easetype", iTween.EaseType.easeOutElastic));
	}
	
	void returnDragReaction(GameObject obj){
		iTween.ScaleTo(obj, iTween.Hash("x",1f,"y",1f,"z",1f, "time",1f, "looptype",iTween.LoopType.none, "easetype", iTween.EaseType.easeOutElastic));
	}
	
	IEnumerator delayMove(){
		yield return new WaitForSeconds(0.3f);
	}
	
	/// <summary>
	/// Marks the bee as draggable, starts the drag sounds with the loop delayed by 0.5 s, and
	/// pauses every hive; it reads target, so a bee must be held.
	/// </summary>
	void timeCheck(){
		Debug.Log ("DragAble");
		isDragAble = true;
		snd_dragStart.Play();
		Bee tempBee = target.GetComponent<Bee>();
		tempBee.SendMessage("triggerEnable", SendMessageOptions.DontRequireReceiver);
		snd_dragIng.loop = true;
		snd_dragIng.PlayDelayed(0.5f);
		hivesStop();
	}
	
	GameObject GetTouchObject(){
		RaycastHit hit;
		GameObject target = null;
		Ray ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		
		
		// The ray runs from targetCamera through the cursor; the first collider hit is the result,
		// or null when nothing is hit.
		if (Physics.Raycast(ray.origin, ray.direction * 10, out hit)){
			target = hit.collider.gameObject;
		}
		
		return target;
	}
	
	GameObject GetHiveObject(){
		RaycastHit hit;
		GameObject target = null;
		Ray ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		
		if (Physics.Raycast(new Vector3(ray.origin.x,ray.origin.y,ray.origin.z), ray.direction * 10, out hit)){
			Debug.DrawLine(ray.origin, hit.point);
			target = hit.collider.gameObject;
		}

		return target;
	}
	
	void returnBee(GameObject actionObj){
		iTween.ScaleTo(actionObj, iTween.Hash("x",1.5f,"y",1.5f,"z",1.5f, "time",1f, "looptype",iTween.LoopType.none, "easetype", iTween.EaseType.easeOutExpo));
		// A zero-time rotate sets the bee's y rotation to 180 at once while the scale settles to
		// 1.5.
		iTween.RotateTo(actionObj, iTween.Hash("y",180, "time",0f, "delay",0, "looptype",iTween.LoopType.none, "easetype", iTween.EaseType.linear ));
	}
	
	void BeeEffDisable(GameObject actionObj){
		Bee tempBee = actionObj.GetComponent<Bee>();
		tempBee.SendMessage("disableMoveEff");
		actionObj.collider.enabled = true;
		actionObj.transform.FindChild("bee_sellpot").collider.enabled = true;
		// After the returned bee turns to 0, 180, 0, touchEnable runs on this controller.
		iTween.RotateTo(actionObj, iTween.Hash("x",0,"y",180,"z",0, "time",0.5f, "looptype",iTween.LoopType.none, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "touchEnable", "oncompletetarget", gameObject));
	}
	
	
	void touchEnable(){
		isTouchAble = true;
	}

	IEnumerator PlayEndingDialog(float startDelay){
		yield return new WaitForSeconds(startDelay);
		endingDialog.SetActive(true);
	}

	IEnumerator PlayStartDialog(float startDelay){
		yield return new WaitForSeconds(startDelay);
		startDialog.SetActive(true);
	}

	IEnumerator delayAfterHeartEff(Hive hive){
		yield return new WaitForSeconds(2f);
		hive.SendMessage("activeRightEff_02");
	}

	void hivesResetWaitTime(){
		foreach (Hive tempHive in hives) {
			tempHive.SendMessage("resetTimer");
		}
	}
	void hivesStop(){
		foreach (Hive tempHive in hives) {
			tempHive.SendMessage("stop");
		}
	}
	void hivesStart(){
		foreach (Hive tempHive in hives) {
			tempHive.SendMessage("start");
		}
	}
}
