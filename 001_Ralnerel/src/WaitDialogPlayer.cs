/*
 * Shows Dialog_Wait once waitTime seconds pass, then restarts the count, so the dialog is
 * re-activated every waitTime seconds while the timer runs. The timer runs from the first frame
 * because isStop starts false.
 */
using UnityEngine;

public class WaitDialogPlayer : MonoBehaviour {

	// Use this for initialization
	
	private bool isStop = false;
	
	private float stime = 0;
	public float waitTime;
	
	public GameObject Dialog_Wait;
	void Start () {
		// Hides the dialog at start, so the first timeout is what shows it.
		if(Dialog_Wait.activeSelf)
		{
			Dialog_Wait.SetActive(false);
		}	
	}
	
	void timerStart()
	{
		stime = 0;
		isStop = false;
	}
	
	void timerStop()
	{
		isStop = true;
		stime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isStop)
		{
			stime += Time.deltaTime;
			
			if(stime >= waitTime)
			{
				Dialog_Wait.SetActive(true);
				// Resetting here, instead of stopping, repeats the prompt every waitTime seconds.
				stime = 0;
			}
		}
	}
}
