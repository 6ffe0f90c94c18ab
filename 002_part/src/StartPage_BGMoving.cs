/*
 * Slides a background toward endPos by a fixed step each physics tick and jumps it back to
 * startPos once it passes endPos on x.
 */
using UnityEngine;


public class StartPage_BGMoving : MonoBehaviour {

	public Transform startPos;
	public Transform endPos;
	public float speed = 0.01f;

	private Vector3 orignPosition;
	private Vector3 myPosition;
	private Vector3 tempDirection;

	// Use this for initialization
	public void Start () {
		orignPosition = this.transform.position;
		myPosition = this.transform.position;
	}
	
	public void FixedUpdate () {
		// myPosition is never updated, so the direction stays fixed from the start position.
		tempDirection = ( endPos.position - myPosition );
		tempDirection.Normalize();

		this.transform.position += tempDirection * speed;

		if( this.transform.position.x < endPos.position.x )
			this.transform.position = startPos.position;
	}
}
