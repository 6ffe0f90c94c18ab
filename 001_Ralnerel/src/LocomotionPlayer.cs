/*
 * Each frame passes the input speed and direction to Locomotion, scaled to the ranges 0 to 6 and
 * -180 to 180 degrees. It runs only when an Animator and a main camera exist.
 */
using UnityEngine;

[RequireComponent (typeof (Animator))]
public class LocomotionPlayer : MonoBehaviour {
	protected Animator animator;
	private float speed;
	private float direction;

	private Locomotion locomotion;

	// Use this for initialization
	void Start() {
		animator = GetComponent<Animator>();
		locomotion = new Locomotion(animator);
	}

	// Update is called once per frame
	void Update () {		
		if (animator && Camera.main) {
			JoystickToEvents.Do(transform, Camera.main.transform, ref speed, ref direction);
			// For example, speed 1 and direction 0.5 are passed on as 6 and 90.
			locomotion.Do(speed*6, direction*180.0f);
		}
	}
}
