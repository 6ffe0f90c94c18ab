/*
 * Shakes its own object with iTween by shakeAmount for shakeTime seconds whenever ActionStart is
 * called.
 */
using UnityEngine;

public class myShaker : MonoBehaviour {

	public Vector3 shakeAmount;
	public float shakeTime;
	
	void Start () {
	
	}

	void ActionStart () {
		iTween.ShakePosition(this.gameObject, iTween.Hash("amount", shakeAmount, "time", shakeTime));
	}

	// Update is called once per frame
	void Update () {
	
	}
}
