/*
 * Spawns falling notes and lets the player destroy them by touch. slowTouchStart and
 * FastTouchStart choose a mode and repeat NoteGenerator every 1 s or 0.2 s. Each note is a random
 * prefab placed at a random child of Pos_Group. It tweens to y = −8 at the mode's speed and is
 * destroyed through DestroyObj when the tween completes. Touching a "TouchAble" object while touch
 * is active spawns the mode's touch effect there and destroys the object. TouchStop cancels
 * spawning and any pending touchReaction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TouchController_e212w3 : MonoBehaviour {
	public Camera UICam;
	/// <summary>
	/// Chooses the touch effect: 0 in fast mode, 1 in slow mode.
	/// </summary>
	private int touchIndex = 0;
	private bool isTouch = false;
	public GameObject GuideHand;
	public float Slow_touchDelay;
	public float Fast_touchDelay;	

	public GameObject[] Eff_Touch;
	public AudioSource Snd_Active;

	// NoteGenerator
	public Transform Pos_Group;
	public GameObject[] Notes;
	public float fastSpeed;
	public float slowSpeed;
	private bool isSlowMode = true;
	/// <summary>
	/// When false, touches are ignored; touchReaction clears it for the mode's delay.
	/// </summary>
	private bool touchTrigger = true;


	void Start () {
		
	}

	void NoteGenerator(){
		float targetSpeed = 0f;
		if(isSlowMode){
			targetSpeed = slowSpeed;
		}else{
			targetSpeed = fastSpeed;
		}

		// Pos_Group needs at least one child and Notes at least one prefab.
		int rndIndex = Random.Range(0, Pos_Group.childCount);
		int rndNote = Random.Range(0, Notes.Length);
		GameObject obj = Instantiate(Notes[rndNote]) as GameObject;
		obj.transform.position = Pos_Group.GetChild(rndIndex).position;	// Obj Pos Change

		// The "speed" key sets travel speed rather than duration, so notes spawned higher take
		// longer to fall. When the tween ends, this controller's DestroyObj receives the note.
		iTween.MoveTo(obj, iTween.Hash(
			"y", -8,
			"speed", targetSpeed,
			"easeType", iTween.EaseType.easeOutSine,
			"oncomplete", "DestroyObj",
			"oncompleteTarget", gameObject,
			"oncompleteParams", obj
			));
	}

	/// <summary>
	/// Skips notes that are already destroyed.
	/// </summary>
	void DestroyObj(GameObject obj){
		if(obj != null){
			Destroy(obj);
		}
	}

	// Update is called once per frame
	void Update () {

		if(Input.touchCount > 0){
			for(int i=0; i<Input.touchCount; i++){
				Touch touch = Input.GetTouch(i);
				if(touch.phase == TouchPhase.Began){
					touchBegan(touch.position);
					break;
				}else if(touch.phase == TouchPhase.Ended){
					touchRelease(touch.position);
					break;
				}
			}
		}
	}

	void touchBegan(Vector3 position){
		if(isTouch && touchTrigger){
			GameObject temp = GetTouchObject(position);

			if(temp != null){
				GameObject clone = Instantiate(Eff_Touch[touchIndex]) as GameObject;
				clone.transform.position = temp.transform.position;
				clone.SetActive(true);
				// Stops the note's tween before destroying it.
				iTween.Stop(temp);
				Destroy(temp);
			}
		}
	}

	void touchRelease(Vector3 position){

	}

	IEnumerator touchReaction(){

		float delay;
		if(isSlowMode){
			delay = Slow_touchDelay;
		}else{
			delay = Fast_touchDelay;
		}

		touchTrigger = false;
		GuideHand.SetActive(false);
		yield return new WaitForSeconds(delay);
		touchTrigger = true;
		GuideHand.SetActive(true);
	}

	void FastTouchStart(){
		GuideHand.SetActive(true);
		isSlowMode = false;
		isTouch = true;
		touchTrigger = true;
		touchIndex = 0;
		Snd_Active.Play();
		// TouchStop cancels this repeat; the first note appears 0.2 s after the start.
		InvokeRepeating("NoteGenerator", 0.2f, 0.2f);
	}

	void slowTouchStart(){
		GuideHand.SetActive(true);
		isSlowMode = true;
		isTouch = true;
		touchTrigger = true;
		touchIndex = 1;
		Snd_Active.Play();
		InvokeRepeating("NoteGenerator", 1f, 1f);
	}

	void TouchStop(){
		// Ends any pending touchReaction, so the guide hand is not shown again after stopping.
		StopAllCoroutines();
		GuideHand.SetActive(false);
		isTouch = false;
		touchTrigger = true;
		CancelInvoke("NoteGenerator");
	}

	GameObject GetTouchObject(Vector3 position){
		
		RaycastHit hit;
		GameObject obj = null;
		
		Ray ray = UICam.ScreenPointToRay (position);
		// Physics.Raycast with no distance argument is unlimited, so the ×10 does not shorten the
		// ray.
		if( Physics.Raycast(ray.origin, ray.direction * 10, out hit)){	// ray.origin
			if(hit.collider.gameObject.tag.Equals("TouchAble")){
				obj = hit.collider.gameObject;
			}
		}
		return obj;
	}
}
