/*
 * Stops the legacy Animation on the assigned letter object when animationStop is invoked.
 */
using UnityEngine;

public class animation_stop_letter02 : MonoBehaviour {
	public GameObject letter_RedHill_215;
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void animationStop(){
		letter_RedHill_215.animation.Stop();
		
		
	}
}
