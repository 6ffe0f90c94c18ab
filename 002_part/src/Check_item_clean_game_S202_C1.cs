/*
 * Tracks a cleaning tool over a dirty area. Each wipe fades every dust object by a fixed alpha
 * step, and after cleanCount wipes the area disables its collider and reports success to
 * Controller_clean_room_game. A wipe happens when the tool enters the trigger, on each mouse press
 * while inside, and after each limitTime seconds spent moving inside. The effect object shows
 * during wiping and hides on exit, on release, or a second after the last wipe.
 */
using UnityEngine;
using System.Collections;

public class Check_item_clean_game_S202_C1 : MonoBehaviour {

	//청소 도구 드래그 체크
	
	public int index = 0;				
	public float limitTime = 1f;
	public GameObject[] dust;
	public int cleanCount = 5;
	public GameObject dragObj;
	public GameObject effect;
	public Controller_clean_room_game gameController;
	
	private bool bTriggerEnter;
	private bool bCheckStop;
	private float waitTime;
	
	private float originAlphaValue;
	private float alphaInterval;
	private int count;
	
	private Vector3 dragObjPos;
	
	void Start () {
		waitTime = limitTime;
		originAlphaValue = dust[0].renderer.material.color.a;
		
		// The step comes from dust[0]'s alpha alone and is applied to every dust object; e.g.
		// alpha 1 with cleanCount 5 gives 0.2, so five wipes bring it from 1 to 0.
		alphaInterval = originAlphaValue / cleanCount;
	}
	
	void OnTriggerEnter(Collider other) {
		if(bCheckStop) return;
		bTriggerEnter = true;
		
		StartCoroutine(OnChangeItemAlpha());
		
		dragObjPos = dragObj.transform.position;
	}
	
	void OnTriggerExit(Collider other) {
		if(bCheckStop) return;
		effect.SetActive(false);
		bTriggerEnter = false;
	}
	
	void Update () {
		if(bCheckStop) return;
		
		if(bTriggerEnter) {
			// Only X/Y movement counts, and the timer runs only on frames where the tool moved
			// since the previous frame, so holding still inside the area pauses it.
			if (dragObjPos.x != dragObj.transform.position.x
				||dragObjPos.y != dragObj.transform.position.y) {
				waitTime -= Time.deltaTime;
				if (waitTime < 0.0f) {
					waitTime = limitTime;
					StartCoroutine(OnChangeItemAlpha());
				}
			}
			
			dragObjPos = dragObj.transform.position;
			
			if (Input.GetMouseButtonDown (0)) StartCoroutine(OnChangeItemAlpha());
			
			if (Input.GetMouseButtonUp (0)) effect.SetActive(false);
		}
	}
	
	IEnumerator OnChangeItemAlpha() {
		effect.SetActive(true);
		for(int i=0; i<dust.Length; i++) {
			float newAlpha = dust[i].renderer.material.color.a - alphaInterval;
			Color tempColor = dust[i].renderer.material.color;
			tempColor.a = newAlpha;
			dust[i].renderer.material.color = tempColor;
		}
		
		count++;
		
		if(count >= cleanCount) {
			bCheckStop = true;
			bTriggerEnter = false;
			// Turning the collider off stops further trigger events, and bCheckStop makes Update
			// and any late trigger callback return at once.
			gameObject.collider.enabled = false;
			
			gameController.SuccessStep(index);
			
			yield return new WaitForSeconds (1.0f);
			
			effect.SetActive(false);
		}
	}
}
