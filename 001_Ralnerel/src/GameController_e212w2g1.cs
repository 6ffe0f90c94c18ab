/*
 * Runs a repeated dirt-cleaning round: each round clones a dirt object, which moves along its own
 * backward axis at the background's speed and enables the mic cutscene once it crosses the event
 * line. The result comes from isSuccess, set by Success or Fail, and is read when a collider named
 * "dirty02_Game" touches this object's trigger. A success slows the background and restores it on
 * exit, then starts the next round. A failure shows fail feedback and, five seconds later, starts
 * the next round or shows a wait dialog. gameCount is checked against maxGameCount, and the end
 * dialog appears once the limit is reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections;
using System.Collections.Generic;

public class GameController_e212w2g1 : MonoBehaviour {
	public LoopBackgrounds background;
	public GameObject CutScene_MicModule;
	public GameObject Obj_Dirty;
	public Transform Pos_EventLine;
	public float slowSpeed;

	/// <summary>
	/// Points to the current round's clone; each new round replaces it, and Update moves whichever
	/// clone it holds.
	/// </summary>
	private GameObject curDirty;
	private bool MoveAble = false;
	/// <summary>
	/// Cleared at the start of each round so the cutscene fires exactly once per clone.
	/// </summary>
	private bool isEvent = false; // Mic Cutscene Event
	/// <summary>
	/// Captured in Start so Scheduler_SuccessAfter can restore the normal speed after slowSpeed.
	/// </summary>
	private float originSpeed = 0.0f;

	// Game
	private float gameCount = 0.0f;
	/// <summary>
	/// Counts consecutive fails; a success or reaching two resets it.
	/// </summary>
	private int failCount = 0;
	public float maxGameCount;

	public GameObject Eff_Dirty;
	public ParticleSystem Eff_Speed;
	public GameObject Dialog_Success;
	public GameObject[] Dialog_Fail;
	public GameObject Dialog_Wait;
	public GameObject Dialog_Loop;
	public GameObject Dialog_End;
	public AudioSource Snd_Painting;
	public AudioSource Snd_Riding;
	public AudioSource Snd_Wind;
	public GameObject Eff_Currect;

	void Start(){
		originSpeed = background.speed;
	}

	// Game
	private bool isSuccess = false;

	/// <summary>
	/// gameCount is incremented inside Scheduler_Game, so with maxGameCount 3 the calls start
	/// rounds 1–3 and the fourth call shows Dialog_End.
	/// </summary>
	void Active_Game(){
		if(gameCount < maxGameCount){
			isSuccess = false;
			StartCoroutine("Scheduler_Game");
		}else{
			Dialog_End.SetActive(true);
		}
	}

	IEnumerator Scheduler_Game(){
		gameCount++;
		isEvent = false;
		GameObject cloneDirty = Instantiate(Obj_Dirty) as GameObject;
		curDirty = cloneDirty;
		curDirty.transform.position = Obj_Dirty.transform.position;
		curDirty.SetActive(true);
		MoveAble = true;
		Eff_Speed.Play();
		Snd_Wind.Play();
		yield return new WaitForSeconds(0f);
	}

	void Update(){
		if(MoveAble && curDirty != null){
			// Translate defaults to local space, so the clone moves along its own -z at
			// background.speed units per second.
			curDirty.transform.Translate(Vector3.back * background.speed * Time.deltaTime);
			if(Pos_EventLine.position.z >= curDirty.transform.position.z && !isEvent){
				isEvent = true;
				CutScene_MicModule.SetActive(true);
			}
		}
	}


	void Success(){
		isSuccess = true;
		StartCoroutine("Scheduler_Success");
	}

	IEnumerator Scheduler_Success(){
		failCount = 0;
		Eff_Speed.Stop();
		Snd_Wind.Stop();
		// The background runs at slowSpeed while the dirt overlaps; OnTriggerExit brings back
		// originSpeed.
		background.speed = slowSpeed;
		Dialog_Success.SetActive(true);
		yield return new WaitForSeconds(3f);
	}

	void Fail(){
		isSuccess = false;
	}

	IEnumerator Scheduler_Fail(){
		failCount++;
		Eff_Dirty.SetActive(true);

		// The integer Random.Range excludes its maximum, so any entry can be chosen; Dialog_Fail
		// needs at least one element.
		int rndVal = Random.Range(0, Dialog_Fail.Length);
		Dialog_Fail[rndVal].SetActive(true);

		yield return new WaitForSeconds(2f);
		Eff_Dirty.SetActive(false);
		yield return new WaitForSeconds(3f);
		// Example: after two fails in a row with rounds left, Dialog_Wait appears instead of a new
		// round; if no rounds are left, Active_Game shows the end dialog.
		if(failCount >= 2){
			failCount = 0;
			if(gameCount < maxGameCount){
				Dialog_Wait.SetActive(true);
			}else{
				Active_Game();
			}
		}else{
			Active_Game();
		}
	}

	void OnTriggerEnter(Collider coll){
		if(coll != null){
			if(coll.name.Equals("dirty02_Game")){
				// isSuccess is read at contact time, so Success or Fail must be called before the
				// dirt reaches this trigger.
				if(isSuccess){
					Debug.Log("Success");
					Snd_Painting.volume = 0.4f;
					Snd_Painting.Play();
				}else{
					Debug.Log("Fail");
					Snd_Painting.volume = 0.8f;
					Snd_Painting.Play();
					StartCoroutine("Scheduler_Fail");
				}
			}
		}
	}

	void OnTriggerExit(Collider coll){
		if(coll != null){
			if(coll.name.Equals("dirty02_Game")){
				if(isSuccess){
					StartCoroutine("Scheduler_SuccessAfter");
				}
			}
		}
	}

	/// <summary>
	/// Timeline: speed and wind return at once, the effect clone appears at 0.5 s, the riding sound
	/// plays at 2 s, and the next round starts at 2.5 s.
	/// </summary>
	IEnumerator Scheduler_SuccessAfter(){
		Eff_Speed.Play();
		Snd_Wind.Play();
		background.speed = originSpeed;
		yield return new WaitForSeconds(0.5f);
		GameObject cloneEff = Instantiate(Eff_Currect) as GameObject;
		cloneEff.transform.position = Eff_Currect.transform.position;
		cloneEff.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		Snd_Riding.Play();
		yield return new WaitForSeconds(0.5f);
		Active_Game();
	}
}
