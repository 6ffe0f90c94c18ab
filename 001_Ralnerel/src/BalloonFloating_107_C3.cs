/*
 * Bobs a balloon up and down: each balloon gets a random phase speed between 2 and 4, and every
 * frame it eases by a random fraction toward a sine offset of at most 0.03 units.
 */
using UnityEngine;

public class BalloonFloating_107_C3 : MonoBehaviour {

	private float moveYSpeed;
	private float moveYTime;

	void Start () {
		moveYSpeed = Random.Range(0.0f,2.0f) + 2.0f;
	}
	
	void Update () {
		float addY = Mathf.Sin(moveYTime)*0.03f;
		Vector3 dest = base.gameObject.transform.position+new Vector3(0.0f,addY,0.0f);
		
		base.transform.position = Vector3.Slerp(base.transform.position,dest,Random.value*Time.deltaTime*10);
		moveYTime += moveYSpeed*Time.deltaTime;
	}
}
