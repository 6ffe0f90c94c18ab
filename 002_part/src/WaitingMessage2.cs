/*
 * Shows timed idle dialogue by repeatedly invoking WaitingDialog, with startIntervalTime seconds
 * before the first countdown. Each mouse press cancels the pending dialog, and each release starts
 * a fresh waitTime countdown. Input is ignored while Time.timeScale is 0.
 */
using UnityEngine;

[System.Serializable]
public class WaitingMessage2 : MonoBehaviour
{
	public GameObject[] dialog;
	public GameObject loopDialog;
	public bool isRandom = true;
	public bool autoStart = false;
	public float startIntervalTime = 0;
	public float waitTime = 10.0f;
	public GameObject[] actionScene;
	int count;
	
	void Start () {
		// Also checks for a pending WaitingStart, because OnEnable has already scheduled one on
		// first activation.
		if(autoStart && !IsInvoking("WaitingStart") && !IsInvoking("WaitingDialog"))
			Invoke("WaitingStart", startIntervalTime);
	}
	
	void OnEnable(){
		if(autoStart)
			Invoke("WaitingStart", startIntervalTime);
	} 
	
	void OnDisable(){
		WaitingStop();
	}
	
	void Update () {
	    if(Time.timeScale == 0){
	        return;
	    }
	    
	    // A dialog therefore appears only after waitTime seconds pass since the last release with
	    // no new press.
	    if(Input.GetMouseButtonDown(0)){
			WaitingStop();
	    }
	    
	    if(Input.GetMouseButtonUp(0)){
			WaitingStart();
	    }
	}
	
	
	public virtual void WaitingStart() {
		Invoke("WaitingDialog", waitTime);
		if(loopDialog != null)
			if(loopDialog.activeSelf == true)
				loopDialog.SetActive(false);
	}
	
	// 대사 재시작
	public virtual void WaitingRestart() {
		WaitingStop();
		WaitingStart();
		if(loopDialog != null)
			if(loopDialog.activeSelf == true)
				loopDialog.SetActive(false);
	}
	
	// 대사 종료
	public virtual void WaitingStop() {
		if(IsInvoking("WaitingDialog"))
	    	CancelInvoke("WaitingDialog");
		if(loopDialog != null)
			if(loopDialog.activeSelf == true)
				loopDialog.SetActive(false);
	}
	
	// 대사
	public virtual void WaitingDialog() {
		if(isRandom) {
			// With an empty array no dialog is shown, but loopDialog and actionScene are still
			// activated and count stays 0.
			if(dialog.Length > 0)
				dialog[Random.Range(0, dialog.Length)].SetActive(true);
		} else {
			if(dialog.Length > 0)
				dialog[count++].SetActive(true);
		}
		
		WaitingStart();
		
		if(loopDialog != null)
			loopDialog.SetActive(true);
		
		if(count >= dialog.Length)
			count = 0;
		
		if (actionScene != null) {
			foreach(GameObject go in actionScene){
				go.SetActive(true);
			}
		}
			
	}
	
	
	void Main () {
	}
	
}
