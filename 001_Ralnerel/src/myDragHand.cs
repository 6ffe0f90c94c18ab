/*
 * Loops a guide-hand demo. The hand starts at its origin and swaps its texture offset between two
 * frames to show press and release. It then tweens to TargetPosition, optionally spawning particle
 * clones for the drag and the release, waits, and starts again. Start and OnEnable both begin the
 * loop, and isStart prevents a second copy. OnDisable destroys the drag clone and returns the hand
 * to its origin.
 */
using UnityEngine;
using System.Collections;

public class myDragHand : MonoBehaviour {

	public GameObject Obj_GuideHand;
	public Transform TargetPosition;
	private Vector3 OriginPos;
	public float dragEndtime;
	public float EndDelay;
	public float releaseOffset;
	
	public iTween.EaseType easeType;

	public bool isViewEff = false;
	public ParticleEmitter Eff_Drag;
	public ParticleEmitter Eff_Release;
	private ParticleEmitter CloneDrag;

	bool isStart = false;
	
	void Start () {
	
		///////MotionStart////////
		OriginPos = Obj_GuideHand.transform.position;
		if(isStart == false) {
			isStart = true;
			StartCoroutine(Scheduler_Drag());
		}
	}

	void OnEnable () {	

		///////MotionStart////////
		OriginPos = Obj_GuideHand.transform.position;
		if(isStart == false) {
			isStart = true;
			StartCoroutine(Scheduler_Drag());
		}
	}

	void OnDisable () {	
		if(CloneDrag != null) {
			Destroy(CloneDrag.gameObject);
		}
		isStart = false;
		StopAllCoroutines();
		iTween.Stop(Obj_GuideHand);
		Obj_GuideHand.transform.position = OriginPos;
	}

	IEnumerator Scheduler_Drag(){
		///////MotionStart////////

		Obj_GuideHand.transform.position = OriginPos;
		// sharedMaterial changes the material used by every renderer that shares it, not only this
		// hand.
		Obj_GuideHand.renderer.sharedMaterial.SetTextureOffset ("_MainTex",new Vector2(0.5f,0.0f));
		yield return new WaitForSeconds(0.5f);
		if(isViewEff && Eff_Drag != null) {
			CloneDrag = Instantiate(Eff_Drag) as ParticleEmitter;
			CloneDrag.gameObject.SetActive(true);
			CloneDrag.transform.parent = Eff_Drag.transform.parent;
			CloneDrag.transform.position = Eff_Drag.transform.position;
			CloneDrag.emit = true;
		}
		Obj_GuideHand.renderer.sharedMaterial.SetTextureOffset ("_MainTex",new Vector2(0.0f,0.0f));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(Obj_GuideHand, iTween.Hash("position", TargetPosition, "time", dragEndtime, "easeType", easeType, "oncomplete", "MoveEnd", "oncompletetarget", this.gameObject));
		// One cycle lasts 1 + dragEndtime + releaseOffset + EndDelay seconds; for example 1 + 1 +
		// 0.2 + 1 = 3.2 s.
		yield return new WaitForSeconds(dragEndtime+releaseOffset);
		Obj_GuideHand.renderer.sharedMaterial.SetTextureOffset ("_MainTex",new Vector2(0.5f,0.0f));
		if(isViewEff && Eff_Release != null) {
			ParticleEmitter CloneRelease = Instantiate(Eff_Release) as ParticleEmitter;
			CloneRelease.transform.parent = this.transform.parent;
			CloneRelease.transform.position = Eff_Release.transform.position;
			CloneRelease.gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(EndDelay);
		StartCoroutine(Scheduler_Drag());
	}

	/// <summary>
	/// Called by iTween when the move ends. The drag clone stops emitting and destroys itself once
	/// its particles die.
	/// </summary>
	void MoveEnd(){
			if(isViewEff && CloneDrag != null) {
				CloneDrag.transform.parent = this.transform.parent;
				CloneDrag.emit = false;
				CloneDrag.GetComponent<ParticleAnimator>().autodestruct = true;
				CloneDrag = null;
			}
	}
	
	void Update () {

	}
}
