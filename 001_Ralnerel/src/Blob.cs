/*
 * Keeps a shadow renderer under its character. Start records the renderer's horizontal offset from
 * its parent and its height above the root transform. Each late update rebuilds the position from
 * those values with no rotation, or hides the renderer while the character is off the ground.
 */
using UnityEngine;

public class Blob : MonoBehaviour {

	Vector3 offset;
	Transform rootForm;
	CharacterController charConn;
	Renderer ren;

	// Use this for initialization
	void Start () {
		rootForm = this.transform.root;
		offset = this.transform.position - this.transform.parent.position;
		offset.y = this.transform.position.y - rootForm.position.y;
		charConn = rootForm.GetComponentInChildren<CharacterController>();
		ren = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// The flags must equal CollidedBelow exactly, so a grounded character that also touches a
		// wall hides the shadow; at time scale zero it always stays visible.
		if (charConn != null && charConn.collisionFlags != CollisionFlags.CollidedBelow && Time.timeScale > 0) {
			ren.enabled = false;
		} else {
			ren.enabled = true;
			this.transform.rotation = Quaternion.identity;
			Vector3 pos = this.transform.parent.position + offset;
			pos.y = rootForm.position.y + offset.y;
			this.transform.position = pos;
		}
	}
}
