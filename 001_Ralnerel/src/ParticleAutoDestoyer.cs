/*
 * Stops whichever particle component this object has when StartAction is invoked. A ParticleSystem
 * is told to stop and a legacy ParticleEmitter stops emitting, so live particles finish on their
 * own.
 */
using UnityEngine;

public class ParticleAutoDestoyer : MonoBehaviour {
	ParticleSystem particleSys;
	ParticleEmitter particleEmit;
	
	// Use this for initialization
	void Start () {
		particleSys = gameObject.GetComponent<ParticleSystem>();
		particleEmit = gameObject.GetComponent<ParticleEmitter>();
	}
	
	void StartAction(){
		if(particleSys!=null){
			particleSys.Stop();
		}
		if(particleEmit!=null){
			particleEmit.emit = false;
		}	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
