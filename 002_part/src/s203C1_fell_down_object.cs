/*
 * A single falling object. After FellDown it moves down every frame. On touching an object named
 * Floor it reports a miss to controller.SetSuccess, and on touching PRITEVIO it reports a catch,
 * in both cases with its index and bInteraction. It then spawns a copy of the fail or success
 * effect, returns to its starting position and destroys the effect after a delay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class s203C1_fell_down_object : MonoBehaviour {
	
	public float felldownInterval = 0.2f;
	public int index;
	public bool bAnimationStart;
	public bool bInteraction;
	Vector3 posOrigin;
	GameObject particleCloneFail;
	GameObject particleCloneSuccess;
	
	public s203C1_controller_fell_down_object	controller;
	public GameObject	eff_fail;
	public GameObject	eff_success;
	// Use this for initialization
	public virtual void Start () {
		// The position is captured once and used as the reset point after every landing or catch.
		posOrigin =gameObject.transform.position;
	
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if( bAnimationStart )
		{
			// Multiplying by deltaTime makes felldownInterval a speed in units per second, not per
			// frame.
			float yPos = gameObject.transform.position.y - felldownInterval * Time.deltaTime;
			Vector3 pos = gameObject.transform.position;
			
			pos.y = yPos;
			
			gameObject.transform.position = pos;
		}
		
	}
	
	public virtual void FellDown()
	{
		bAnimationStart = true;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		Quaternion _rotation = Quaternion.identity;
		
		// Colliders with any other name reach the return below, so the object keeps falling.
		if( other.gameObject.name == "Floor" )
		{
			controller.SetSuccess(index,false, bInteraction);
			
			particleCloneFail = (GameObject)Instantiate( eff_fail, eff_fail.transform.position, _rotation);
			particleCloneFail.SetActive(true);
		}
		else if( other.gameObject.name == "PRITEVIO" )
		{
			controller.SetSuccess(index,true, bInteraction);
			particleCloneSuccess = (GameObject)Instantiate( eff_success, eff_success.transform.position, _rotation);
			particleCloneSuccess.SetActive(true);
			if( !bInteraction ) 
			{
				// 상호작용 도구가 아닐경우에는 각도틀어줌
				int value = 270;
				// Only the x angle of the clone is changed; y and z stay as they were.
				Vector3 rotation = particleCloneSuccess.transform.eulerAngles;
				
				rotation.x = value;
				
				particleCloneSuccess.transform.eulerAngles = rotation;
			}
		}
		else return;
		
		bAnimationStart = false;
		
		gameObject.transform.position = posOrigin;
		
		// Each existing clone waits one second before it is destroyed. If both exist, the success
		// effect is destroyed after two seconds.
		StartCoroutine(RemoveParticle());

	}
	
	public IEnumerator RemoveParticle()
	{
		if( particleCloneFail != null )
		{
			yield return new WaitForSeconds(1.0f);
			Destroy(particleCloneFail);
			particleCloneFail = null;
		}
		
		if( particleCloneSuccess != null )
		{
			yield return new WaitForSeconds(1.0f);
			Destroy(particleCloneSuccess);
			particleCloneSuccess = null;
		}
		
	}
}
