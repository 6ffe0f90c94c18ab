/*
 * Makes a hive shake and show its wait dialog each time it sits idle for waitTime seconds, and
 * holds its myChar, dialogs and effects for BeeGameController. The controller pauses and resumes
 * the idle timer through the stop, start and resetTimer messages, and triggers the miss shake and
 * the right effects the same way.
 */
using UnityEngine;

public class Hive : MonoBehaviour {
	public string myChar;
	public GameObject dialog;
	public bool isSelected;
	public float waitTime;

	public GameObject Eff_right_01;
	public GameObject Eff_right_02;
	bool isStop;
	void Start () {
		isStop = false;
		stime = 0;
		originRot = transform.eulerAngles;
	}

	float stime;
	Vector3 originRot;

	// Update is called once per frame
	void Update () {
		if (!isStop) {
			stime += Time.deltaTime;
			// With waitTime at 0 or below, the alert fires on every frame while the hive is not
			// stopped.
			if (stime >= waitTime) {
				alertAction();
				stime = 0;
			}
		}
	}
	public GameObject dialog_wait;
	public GameObject ActionChild;
	public AudioSource snd_action;
	public void DialogActive(){
		dialog.SetActive(true);
	}

	public void playReactionSound(){
		if(snd_action.isPlaying) snd_action.Stop();
		snd_action.Play();
	}

	void alertAction(){
		iTween.Stop (gameObject);
		enableDialog ();
		// Tilting to z + 10 and then ping-ponging to z - 10 every 0.1 s makes a shake; endCheck,
		// called at each tween completion, ends it.
		transform.rotation = Quaternion.Euler (originRot.x, originRot.y, originRot.z + 10f);
		iTween.RotateTo(gameObject, iTween.Hash("x",originRot.x, "y",originRot.y, "z",originRot.z-10, "time",0.1f, "delay",0, "looptype",iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "oncomplete", "endCheck", "oncompletetarget", gameObject));
	}	

	void missAlertAction(){
		transform.rotation = Quaternion.Euler (originRot.x, originRot.y, originRot.z + 10f);
		iTween.RotateTo(gameObject, iTween.Hash("x",originRot.x, "y",originRot.y, "z",originRot.z-10, "time",0.1f, "delay",0, "looptype",iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "oncomplete", "endCheck", "oncompletetarget", gameObject));
	}

	void resetTimer(){
		stime = 0;
	}

	void stop(){
		isStop = true;
		stime = 0;
	}

	void start(){
		isStop = false;
		stime = 0;
	}

	int loopCount;
	void endCheck(){
		loopCount++;
		// On the sixth completion the shake stops and the hive turns back to the rotation saved in
		// Start; loopCount is shared by both kinds of shake.
		if(loopCount >= 6){
			iTween.Stop(gameObject);
			iTween.RotateTo (gameObject, iTween.Hash ("x", originRot.x, "y", originRot.y, "z", originRot.z, "time", 0.1f, "delay", 0, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear));
			loopCount = 0;
		}
	}

	void enableDialog(){
		if (dialog_wait != null) {
			dialog_wait.SetActive(true);
		}
	}

	void activeRightEff_01(){
		Eff_right_01.SetActive(true);
	}

	void activeRightEff_02(){
		Eff_right_02.SetActive(true);
	}

	public void mychilds(){

	}

	public GameObject myChild(){
		return ActionChild;
	}
	
}
