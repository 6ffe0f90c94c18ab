/*
 * Loops a guide animation: animationObj moves from its start position to GuideEndPos with a
 * particle trail, and the texture offset of its shared material switches between 0.5 and 0 between
 * phases. StartMoving and delayEndAnim restart each other through the endAnim tween callback.
 * OnEnable and OnDisable restart and reset the loop, and isStarting keeps OnEnable from starting a
 * second one. With a pingPong loopType the tween repeats by itself and no callback restarts it.
 */
using UnityEngine;
using System.Collections;

public class GuideController : MonoBehaviour {

	public GameObject animationObj;
	public Transform GuideEndPos;
	public ParticleEmitter particleEff;


	float orgParticleMinVal;
	float orgParticleMaxVal;
	Vector3 orgParticleRndVal;

	float stime;
	float offset = 0.5f;
	public float speed = 0.9f;
	public iTween.EaseType easeType;
	public iTween.LoopType loopType;
	public Vector3 rndVelocity = new Vector3(1,1,1);

	Vector3 originPos;
	// Use this for initialization
	void Awake () {
		// The original particle values are captured once here so each restart can restore them
		// after delayEndAnim has zeroed the energy.
		originPos = animationObj.transform.position;
		orgParticleMinVal = particleEff.minEnergy;
		orgParticleMaxVal = particleEff.maxEnergy;
		orgParticleRndVal = particleEff.rndVelocity;
		// Changes to sharedMaterial apply to every renderer that uses that material, not just this
		// one.
		animationObj.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
	}

	void OnDisable(){
		StopAllCoroutines ();
		StopCoroutine ("delayEndAnim");
		iTween.Stop (animationObj);
		particleEff.rndVelocity = new Vector3 (1, 1, 1);
		animationObj.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
		particleEff.minEnergy = 0;
		particleEff.maxEnergy = 0;
		particleEff.minEnergy = orgParticleMinVal;
		particleEff.maxEnergy = orgParticleMaxVal;
		particleEff.rndVelocity = orgParticleRndVal;
		// Clearing isStarting lets the next OnEnable start a fresh StartMoving, since
		// StopAllCoroutines has already ended the old one.
		isStarting = false;
		stime = 0;
		offset = 0.5f;
	}

	void OnEnable(){
		particleEff.minEnergy = orgParticleMinVal;
		particleEff.maxEnergy = orgParticleMaxVal;
		particleEff.rndVelocity = orgParticleRndVal;
		stime = 0;
		offset = 0.5f;
		animationObj.transform.position = originPos;
		animationObj.renderer.sharedMaterial.SetTextureOffset ("_MainTex", new Vector2 (0.5f, 0));
		if(isStarting == false){
			StartCoroutine(StartMoving(0.5f));
		}
	}

	// Update is called once per frame
	void Update () {
		if(loopType != iTween.LoopType.pingPong){
			stime += Time.deltaTime;
			if(stime >= 3){
				stime = 0;
				// Toggles offset every 3 s: 0.5 gives |0.5 - 0.5| = 0, and 0 gives |0 - 0.5| =
				// 0.5.
				offset = Mathf.Abs(offset - 0.5f);
			}

		}

	}
	private bool isStarting;
	IEnumerator StartMoving(float delay){
		Debug.Log("Corutine");
		isStarting = true;
		yield return new WaitForSeconds(delay);
		animationObj.transform.position = originPos;
		animationObj.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
		yield return new WaitForSeconds(0.3f);
		particleEff.minEnergy = orgParticleMinVal;
		particleEff.maxEnergy = orgParticleMaxVal;
		particleEff.rndVelocity = orgParticleRndVal;
		animationObj.renderer.sharedMaterial.SetTextureOffset ("_MainTex", new Vector2 (0f, 0));
		if(loopType != iTween.LoopType.pingPong){
			// The move's duration comes from speed rather than a fixed time and starts after a 0.5
			// s delay; on completion, endAnim starts delayEndAnim.
			iTween.MoveTo(animationObj, iTween.Hash("x",GuideEndPos.position.x,"y",GuideEndPos.position.y,"z",GuideEndPos.position.z, "speed",speed, "delay",0.5f, "looptype",loopType, "easetype", easeType, "oncompletetarget",gameObject, "oncomplete" , "endAnim"));
		}else{
			iTween.MoveTo(animationObj, iTween.Hash("x",GuideEndPos.position.x,"y",GuideEndPos.position.y,"z",GuideEndPos.position.z, "speed",speed, "delay",0.5f, "looptype",loopType, "easetype", easeType));
		}
	}

	void startAnim(){
		animationObj.renderer.sharedMaterial.SetTextureOffset ("_MainTex", new Vector2 (0f, 0));
	}

	void endAnim(){
		StartCoroutine(delayEndAnim(0.5f));

	}
	IEnumerator delayEndAnim(float delay){
		yield return new WaitForSeconds (delay);
		if(loopType != iTween.LoopType.pingPong){
			
			animationObj.renderer.sharedMaterial.SetTextureOffset ("_MainTex", new Vector2 (0.5f, 0));
		}
		yield return new WaitForSeconds(0.3f);
		// Zero energy stops the trail until StartMoving restores the captured values after a 1 s
		// wait.
		particleEff.minEnergy = 0;
		particleEff.maxEnergy = 0;
		StartCoroutine(StartMoving(1.0f));
	}
}
