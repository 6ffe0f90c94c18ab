/*
 * Drives one draggable bee: while the controller holds it, a thought object kept at a fixed offset
 * blinks in and out on a timer. On a correct drop, a chain of iTween callbacks turns the bee,
 * flies it to endMovePos and hides it. BeeGameController calls pressBee, releaseBee and
 * rightDialogActive, and switches the move effect through SendMessage.
 */
using UnityEngine;
using System.Collections;

public class Bee : MonoBehaviour {

	public GameObject dialog;
	public GameObject rightDialog;
	public GameObject touchDialog;

	public string myChar;
	private bool isEnable;
	public string selectChar;

	public Transform endMovePos;
	public GameObject Eff_Bee_Moving;

	public GameObject testObj;
	Vector3 offset;
	Vector3 targetLocalScale;

	float thinkingDelay;
	bool isThinkingStart;
	bool thinkSwith;
	// Use this for initialization
	void Start () {
		stime = 0;
		if(testObj != null){
			// Offset from the thought object to the bee, kept so Update can make testObj trail the
			// bee at the same relative position while it is shown.
			offset = transform.position - testObj.transform.position;
			targetLocalScale = testObj.transform.localScale;
		}
		isThinkingStart = false;
		thinkSwith = false;
	}

	float stime;
	float sThinkTime;
	// Update is called once per frame
	void Update () {
		stime += Time.deltaTime;
		if(stime>=10) stime = 0;

		// Blink cycle while pressed: hidden 1 s at first, then shown 2 s, hidden 3 s, shown 2 s
		// and so on. thinkSwith marks that the first showing is over, so later gaps use the 3 s
		// branch.
		if(isThinkingStart && testObj != null){
			sThinkTime += Time.deltaTime;

			if(sThinkTime >=1 && testObj.activeSelf == false && thinkSwith == false){
				sThinkTime = 0;
				thinkingBee();
			}else if(sThinkTime >=2 && testObj.activeSelf == true){
				sThinkTime = 0;
				hideThink();
				
				thinkSwith = true;
			}else if(sThinkTime >=3 && testObj.activeSelf == false && thinkSwith == true){
				sThinkTime = 0;
				thinkingBee();
			}
		}

		if(testObj != null){
			if(testObj.activeSelf){
				testObj.transform.position = transform.position - offset;
			}
		}
	
	}

	void thinkEff(GameObject obj){
		// Starting from zero scale makes each showing pop in, growing to 1 over 1.5 s with an
		// elastic overshoot.
		obj.transform.localScale = new Vector3(0,0,0);
		iTween.ScaleTo(obj, iTween.Hash("x",1,"y",1,"z",1, "time",1.5f, "looptype",iTween.LoopType.none, "easetype", iTween.EaseType.easeOutElastic));
	}

	public void DialogActive(){
		dialog.SetActive(true);
		touchDialog.SetActive(true);
	}

	public void thinkingBee(){
		if(testObj == null){
			return;
		}
		testObj.SetActive(true);
		thinkEff (testObj);
	}

	void hideThink(){
		if(testObj == null){
			return;
		}
		testObj.SetActive(false);
	}

	public void pressBee(){
		Debug.Log("PressBee");
		stime = 0;
		isThinkingStart = true;
		sThinkTime = 0;
	}

	public void releaseBee(){
		Debug.Log("ReleaseBee");
		stime = 0;
		isThinkingStart = false;
		thinkSwith = false;
		if(testObj == null){
			return;
		}
		// Stopping the tween first keeps a scale-in that is still running from acting on the
		// hidden object.
		iTween.Stop(testObj);
		testObj.SetActive(false);
	}

	public void rightDialogActive(){
		rightDialog.SetActive(true);
		// Completion calls afterAction by name, which moves the bee to endMovePos over 1.5 s and
		// then calls disableSelf, which deactivates the bee 2 s later.
		iTween.RotateTo(gameObject, iTween.Hash("y",0, "time",0.2f, "delay",0, "looptype",iTween.LoopType.none, "easetype", iTween.EaseType.linear, "oncomplete", "afterAction", "oncompletetarget", gameObject));
	}

	public bool isCollect(){
		// True only when myChar and selectChar hold the same text; a null myChar throws here.
		if(myChar.Equals(selectChar)){
			return true;
		}
		return false;
	}

	void afterAction(){
		iTween.MoveTo(gameObject, iTween.Hash("x",endMovePos.position.x,"y",endMovePos.position.y,"z",endMovePos.position.z,
			                                      "time",1.5f, "delay",0, "looptype",iTween.LoopType.none, "easetype", iTween.EaseType.easeInBack, "oncomplete", "disableSelf", "oncompletetarget", gameObject));
	}

	void enableMoveEff(){
		Eff_Bee_Moving.SetActive(true);
	}
	void disableMoveEff(){
		Eff_Bee_Moving.SetActive(false);
	}

	void disableSelf(){
		StartCoroutine("disalbeSelfWithDelay", 2.0f);
	}

	IEnumerator disalbeSelfWithDelay(float delay){
		yield return new WaitForSeconds(delay);
		gameObject.SetActive(false);
	}

	void alertAction(){

	}

	void resetTimer(){

	}

}
