/*
 * Any collider entering the trigger starts a wait of time_Delay seconds. After it, this object is
 * deactivated and, if bDestroy is set, destroyed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Collection_DisableObject : MonoBehaviour {
	
	public float	time_Delay = 1.0f;
	public bool		bDestroy = false;

	public void Awake () {
	
	}
	
	/// <summary>
	/// Each entry starts its own delayed coroutine.
	/// </summary>
	public IEnumerator OnTriggerEnter (Collider other) {
		yield return new WaitForSeconds(time_Delay);
		
		gameObject.SetActive(false);
		if(bDestroy) Destroy(gameObject);		
	}
}
