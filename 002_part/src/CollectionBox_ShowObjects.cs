/*
 * When a collider tagged Player enters this trigger, activates every object in obj_Shows and sends
 * each one ResetData, then Restart. Objects without these handlers are skipped silently.
 */
using UnityEngine;

[System.Serializable]
public class CollectionBox_ShowObjects : MonoBehaviour {

	public GameObject[]	obj_Shows;
	
	public void Awake () {
	
	}
	
	public void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Player") {
			for(var i=0; i<obj_Shows.Length; i++) {
				obj_Shows[i].SetActive(true);
				
				obj_Shows[i].SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
    			obj_Shows[i].SendMessage("Restart", SendMessageOptions.DontRequireReceiver);	
			}
		}
	}
}
