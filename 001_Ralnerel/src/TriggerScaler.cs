/*
 * While a collider is inside the trigger, this object pulses between its scale and toScale every
 * 0.2 seconds in a ping-pong loop. Exiting stops the tween and snaps the object back. Setting
 * isActionStop blocks new pulses.
 */
using UnityEngine;

public class TriggerScaler : MonoBehaviour {
	
	public Vector3 originScale;
	public Vector3 toScale;
	public bool isActionStop = false;
	
	void OnTriggerEnter(Collider coll)
	{
		if(!isActionStop) 
		{
			iTween.ScaleTo(gameObject , iTween.Hash("scale",toScale
									,"time",0.2f
									,"delay",0f
									,"looptype",iTween.LoopType.pingPong
									,"easetype",iTween.EaseType.easeInOutSine
									,"isLocal" , true));
			Debug.Log("Trigger Enter");
		}
	}
	
	void OnTriggerExit(Collider coll)
	{
		ActionStop();
	}
	
	void ActionStop()
	{
		Debug.Log("Stop");
		iTween.Stop(gameObject);
		// originScale comes from the inspector rather than the object itself, so it must hold the
		// resting size.
		gameObject.transform.localScale = originScale;
	}
}
