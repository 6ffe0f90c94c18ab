/*
 * Repeats a guide gesture: the hand resets to where it was when enabled, shows the press offset,
 * and emits particles while iTween slides it to EndPos. It then releases and starts over. One
 * cycle lasts actionTime plus 1.5 seconds, e.g. 2.5 seconds for an actionTime of 1.
 */
using UnityEngine;
using System.Collections;

public class GuideHand_Simple : MonoBehaviour
{
    public GameObject GuideHand;
    public Transform EndPos;
    public float actionTime;
    public iTween.EaseType easeType;
    private Vector3 OriginPos;
    public ParticleEmitter particle;
	float orgParticleMinVal;
	float orgParticleMaxVal;
	Vector3 orgParticleRndVal;
    // Use this for initialization
    void Start () 
    {
        Debug.Log("start");
        OriginPos = GuideHand.transform.position;
        // The original particle energy and velocity are kept so that particleInit can restore
        // them.
        orgParticleMinVal = particle.minEnergy;
        orgParticleMaxVal = particle.maxEnergy;
        orgParticleRndVal = particle.rndVelocity;
    }

	void particleInit () {
		particle.emit = false;
        particle.minEnergy = orgParticleMinVal;
        particle.maxEnergy = orgParticleMaxVal;
        particle.rndVelocity = orgParticleRndVal;
	}

    void OnEnable()
    {
        OriginPos = GuideHand.transform.position;
        ActionStart();
    }

    void OnDisable()
    {
        // Putting the hand back lets the next OnEnable record the same start position again.
        GuideHand.transform.position = OriginPos;
        StopAllCoroutines();
    }

    void ActionStart()
    {
        Debug.Log("ACTIONstart");
        // The coroutine also calls ActionStart at its end, so stopping all coroutines first leaves
        // only the newly started schedule running.
        StopAllCoroutines();
        GuideHand.transform.position = OriginPos;
        GuideHand.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
        StartCoroutine(Scheduler_ActionStart());
    }

    IEnumerator Scheduler_ActionStart()
    {
        
        yield return new WaitForSeconds(0.5f);
        GuideHand.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0, 0));
        particle.emit = true;
        iTween.MoveTo(GuideHand, iTween.Hash("position", EndPos, "time", actionTime, "easeType", easeType));
        yield return new WaitForSeconds(actionTime);
        yield return new WaitForSeconds(0.5f);
        GuideHand.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
        particle.emit = false;
        yield return new WaitForSeconds(0.5f);
        ActionStart();
    }

    // Update is called once per frame
	void Update () 
    {
	
	}
}
