/*
 * When an object tagged Player enters the trigger, the view switches from camera1 to camera2.
 * camera2 is placed at camera1's position moved 2 units back on z, and the actor turns to y =
 * angle degrees with its x and z rotation kept.
 */
using UnityEngine;
using System.Collections;

public class OntriggerEnterStart_s105c3 : MonoBehaviour {
	
	public ActorBase actor;
	
	public GameObject camera1,
					  camera2;
	
	public Vector3 rotate;
	public float angle = 30f;
	
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnTriggerEnter(Collider other)
	{
		if( other.gameObject.tag == "Player" )
		{
			Debug.Log("ontrigger_cameraChange");
			
			camera2.transform.position = camera1.transform.position;
			camera2.transform.position = new Vector3(camera2.transform.position.x, camera2.transform.position.y, camera2.transform.position.z - 2f);
			camera1.SetActive(false);
			camera2.SetActive(true);
			
			StartCoroutine("Delay");
			rotateAction();
		}
	}
	
	void rotateAction()
	{
		// rotate is rebuilt from the actor's current rotation on every trigger, so any value set
		// in the Inspector is replaced before use.
		rotate = actor.transform.rotation.eulerAngles;
		rotate.y = angle;
		actor.Rotate(rotate);
	}
	
	IEnumerator Delay()
	{
		yield return new WaitForSeconds(1f);	
	}
}
