/*
 * Deactivates its object time_Delay seconds after Start and also destroys it when bDestroy is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DisableObject : MonoBehaviour {
	
	public float	time_Delay = 1.0f;
	public bool		bDestroy = false;

	public IEnumerator Start () {
		yield return new WaitForSeconds(time_Delay);
		
		gameObject.SetActive(false);
		if(bDestroy) Destroy(gameObject);		
	}
	public void Update () {}
}
