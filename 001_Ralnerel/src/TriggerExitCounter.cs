/*
 * Counts each collider that leaves this object's trigger volume and plays Snd_eff, if one is set.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TriggerExitCounter : MonoBehaviour {

	public int exitCount;
	public AudioSource Snd_eff;
	void OnTriggerExit(Collider coll)
	{
		exitCount++;
		
		if(Snd_eff != null)
		{
			Snd_eff.Play();
		}
		
		Debug.Log("Trgger Exit");
		
	}
	
	
}
