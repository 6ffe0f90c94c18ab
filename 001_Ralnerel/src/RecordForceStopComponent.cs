/*
 * Counts elapsed time and, after waitTime seconds, force-stops recording. It ends the record and
 * mic components, hides the mic panel, ends the wait cutscene and shows the alert. The timer
 * starts halted, so nothing counts until StartTimer clears isStop. isForceStop reports whether the
 * timeout has fired since the last StartTimer.
 */
using UnityEngine;

public class RecordForceStopComponent : MonoBehaviour {

	public CutsceneMgr CutScene_WaitSound ;
	public CutsceneMgr CutScene_ForceStopAlert ;
	public bool _isForceStop = false;
	
	RecordComponent recordComponent;
	GameObject Mic_Obj;
	MicComponent Mic_Component;
	
	public float waitTime;
	private float stime = 0;
	private bool isStop = true;
	// Use this for initialization
	void Start () {
	
	}
	
	private void StartTimer()
	{
		Debug.Log("Start");
		stime = 0;
		isStop = false;
		_isForceStop = false;
	}
	
	private void PauseTimer()
	{
		isStop = true;
	}
	
	private void ResumeTimer()
	{
		isStop = false;
	}
	
	private void StopTimer()
	{
		stime = 0;
		isStop = true;
		_isForceStop = true;
	}
	
	
	public bool isForceStop()
	{
		return _isForceStop ;
	}
	
	
	void ForceStopMic()
	{
		recordComponent = FindObjectOfType<RecordComponent>();
		Mic_Obj = GameObject.Find("Panel_Mic");
		Mic_Component = FindObjectOfType<MicComponent>();
		if(recordComponent != null) recordComponent.EndRecord();
		if(Mic_Obj != null) Mic_Obj.SetActive(false);
		// Besides ending the mic, this clears its isSounded flag and stops its coroutines so no
		// pending mic routine continues.
		if(Mic_Component != null) { Mic_Component.EndMic(); Mic_Component.isSounded = false;
									Mic_Component.StopAllCoroutines(); 
		}
		// DontRequireReceiver keeps SendMessage from logging an error when no EndCutscene handler
		// exists.
		if(CutScene_WaitSound != null) CutScene_WaitSound.SendMessage("EndCutscene", SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	void Update () {
		if(!isStop)
		{
			stime += Time.deltaTime;
	
			if(stime >= waitTime)
			{
				// Halting the timer here makes the timeout fire once per run instead of on every
				// later frame.
				StopTimer();
				
				ForceStopMic();
				
				_isForceStop = true;
				
				if(CutScene_ForceStopAlert != null)CutScene_ForceStopAlert.gameObject.SetActive(true);
				
				
				
			}					
		}
		
	}
}
