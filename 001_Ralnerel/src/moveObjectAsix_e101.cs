/*
 * As a coroutine, waits delayTime seconds and then shifts moveObj by (valueX, valueY, valueZ) in
 * world space, or shifts this object when moveObj is unset.
 */
using UnityEngine;
using System.Collections;

public class moveObjectAsix_e101 : MonoBehaviour {

	public float valueX;
	public float valueY;
	public float valueZ;

	public GameObject moveObj;

	public float delayTime = 0.5f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator ActionStart(){
		yield return new WaitForSeconds(delayTime);

		// With no moveObj, the offset applies to this object; position (1,0,0) with valueX 2
		// becomes (3,0,0).
		if(moveObj == null){
			gameObject.transform.position = new Vector3(gameObject.transform.position.x + valueX,
		                                            gameObject.transform.position.y + valueY,
		                                            gameObject.transform.position.z + valueZ);
		}else{
			moveObj.transform.position = new Vector3(moveObj.transform.position.x + valueX,
		                                            moveObj.transform.position.y + valueY,
		                                            moveObj.transform.position.z + valueZ);
		}
	}
}
