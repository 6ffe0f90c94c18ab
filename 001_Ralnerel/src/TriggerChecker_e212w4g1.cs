using UnityEngine;

public class TriggerChecker_e212w4g1: MonoBehaviour 
{
	/* 게임 1에 대한 Trigger */

	public GameController_e212w4g1 getter;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider coll)
	{
		getter.triggerEnter(coll.gameObject);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
