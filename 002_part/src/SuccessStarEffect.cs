/*
 * StartEffect sets the x and z scale to 25, and Update shrinks them at speed_Scale per second back
 * to the x scale recorded in Awake. On reaching that scale, it spawns effect_Stamp 0.5 units
 * farther along z and plays sound_Stamp, once per StartEffect.
 */
using UnityEngine;

[System.Serializable]
public class SuccessStarEffect : MonoBehaviour {
	
	public bool				bScaleUpMode = false;
	public bool				bScaleDownMode = false;
	public float 			speed_Scale = 25;
	public Transform		effect_Stamp;
	public AudioSource	sound_Stamp;
	
	Transform				myTransform;
	float					value_InitScale;
	
	public void Awake() {
		myTransform = gameObject.transform;	
		value_InitScale = myTransform.localScale.x;		
	}
	
	public void StartEffect() {	
		Vector3 scale = myTransform.localScale;
		scale.x = 25.0f;
		scale.z = 25.0f;
		myTransform.localScale = scale;
		
		bScaleDownMode = true;
	}

	public void Update () {
		if(bScaleDownMode) {
			// Example: with an initial scale of 1 and speed 25, the shrink takes about 0.96 s.
			// Because of >=, a step landing exactly on the initial value shrinks one more frame
			// before the clamp.
			if (myTransform.localScale.x >= value_InitScale) {	
				Vector3 scale = myTransform.localScale;
				scale.x -= Time.deltaTime * speed_Scale;
				scale.z -= Time.deltaTime * speed_Scale;
				myTransform.localScale = scale;
			}
			else {
				Vector3 scale = myTransform.localScale;
				scale.x = value_InitScale;						
				scale.z = value_InitScale;
				myTransform.localScale = scale;
				bScaleDownMode = false;
				
				// Runs in the same frame that ends the shrink, so the stamp and sound fire once
				// per StartEffect.
				Vector3 pos = myTransform.position;
				pos.z = pos.z + 0.5f;
				Instantiate(effect_Stamp, pos, Quaternion.identity);
				sound_Stamp.Play();
			}		
		}
	}
}
