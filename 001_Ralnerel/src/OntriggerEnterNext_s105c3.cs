/*
 * When an object tagged Player enters this trigger, it shows the next road pieces and step, sends
 * pritevio and boots to movePos[0] and movePos[1] at speed, and hides the previous road pieces; every
 * object except the actors and targets may be left empty.
 */
using UnityEngine;
using System.Collections;

public class OntriggerEnterNext_s105c3 : MonoBehaviour {
	
	public ActorChar pritevio,
					 boots;
	
	public GameObject nextStep;
	public GameObject nextroad1;
	public GameObject nextroad2;
	
	public GameObject preroad1;
	public GameObject preroad2;
	
	public float speed = 1f;
	
	/// <summary>
	/// Only the first two entries are read, one target for each actor.
	/// </summary>
	public GameObject[] movePos = new GameObject[4];
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			if(nextroad1 != null)
			{
				nextroad1.SetActive(true);
			}
			if(nextroad2 != null)
			{
				nextroad2.SetActive(true);
			}
			pritevio.MoveTo(movePos[0].transform.position, speed);
			boots.MoveTo(movePos[1].transform.position, speed);
			
			if(nextStep != null)
			{
				nextStep.SetActive(true);
			}
			if(preroad1 != null)
			{
				preroad1.SetActive(false);	
			}
			if(preroad2 != null)
			{
				preroad2.SetActive(false);
			}
		}
	}
	
	IEnumerator Delay()
	{
		yield return new WaitForSeconds(3f);
		Debug.Log("delay");
	}
}
