/*
 * A hand that springs back to base_position after myDelay. Its collider stays disabled during the
 * move and is re-enabled by the MoveComplete callback, so it can't be hit mid-flight. limitXpos is
 * only exposed through Get_LimitXpos.
 */
using UnityEngine;

public class Hand_215C1_02 : MonoBehaviour {
	public		TwoHands_215C1_02		gameController;
	public		Transform				base_position;
	public		float					speed = 1.0f;
	public		float					myDelay;
	public		float					limitXpos;
							
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void Goto_BasePosition()	
	{
		DisableCollider();
		// A spring ease can overshoot, so the collider comes back only when the tween reports
		// completion.
		iTween.MoveTo(this.gameObject, iTween.Hash("position", base_position.position, "time", speed, "delay" , myDelay, "easeType", iTween.EaseType.spring, "oncomplete" ,"MoveComplete" ,"oncompletetarget", gameObject));
	}
	
	public void DisableCollider(){
		this.gameObject.collider.enabled = false;
	}
	
	public void EnableCollider(){
		this.gameObject.collider.enabled = true; 
	}
	
	public void MoveComplete(){
		EnableCollider();
	}
	
	public float Get_LimitXpos(){
		return limitXpos;
	}
}
