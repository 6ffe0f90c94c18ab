/*
 * Blinks the target object's MeshRenderer while this component is enabled. OnEnable schedules
 * RenderOff, and RenderOff and RenderOn each schedule the other after speed seconds. OnDisable
 * cancels both pending calls and leaves the renderer visible.
 */
using UnityEngine;

[System.Serializable]
public class Effect_MeshRenderOnOff : MonoBehaviour {

	public GameObject targetObject;	
	public float	speed = 0.25f;
	
	MeshRenderer ms;
	
	public void Start () {
		ms = (MeshRenderer)targetObject.GetComponent("MeshRenderer");
	}
	
	public void Update () {	
	}
		
	public void RenderOff() {
		ms.enabled = false;
		
		Invoke("RenderOn", speed);
	}
	
	public void RenderOn() {
		ms.enabled = true;
		
		Invoke("RenderOff", speed);
	}
	
	public void OnEnable() {
		Invoke("RenderOff", speed);
	}
	
	public void OnDisable() {
		ms.enabled = true;
		
		if(IsInvoking("RenderOn")) CancelInvoke("RenderOn");		
		if(IsInvoking("RenderOff")) CancelInvoke("RenderOff");
	}
}
