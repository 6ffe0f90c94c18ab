/*
 * On Start, stretches the x and z scale to 7, then shrinks them at speed_Scale units per second
 * back to the initial scale. That scale is the x recorded in Awake, or a value passed to
 * SetInitScaleValue.
 */
using UnityEngine;

[System.Serializable]
public class Effect_SceneStarType : MonoBehaviour {
	public bool		bScaleUpMode = false;
	public bool		bScaleDownMode = false;
	public float 	speed_Scale = 25;
	
	Transform		myTransform;
	float			value_InitScale;
	
	public void Awake () {
		myTransform = gameObject.transform;	
		// Recorded in Awake, before StartEffect overwrites the scale.
		value_InitScale = myTransform.localScale.x;		
	}
	
	public void Start () {		
		StartEffect();
	}
	
	/// <summary>
	/// Takes effect only if called before the shrink finishes.
	/// </summary>
	public void SetInitScaleValue(float scale) {
		value_InitScale = scale;	
	}
	
	public void StartEffect() {	
		Vector3 scale = myTransform.localScale;
		scale.x = 7.0f;
		scale.z = 7.0f;
		myTransform.localScale = scale;
		
		bScaleDownMode = true;
	}

	public void Update () {
		if(bScaleDownMode) {
			// Example: from 7 down to 1 at 25 per second takes about 0.24 s. The last step usually
			// undershoots, and the else branch clamps back to the initial value.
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
			}		
		}
	}
}
