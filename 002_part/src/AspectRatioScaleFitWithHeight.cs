/*
 * Sets the local x scale once at Start to the y scale times the screen's width/height ratio.
 */
using UnityEngine;

[System.Serializable]
public class AspectRatioScaleFitWithHeight : MonoBehaviour {
	
	float aspectRatio;
	Vector3 myPosition;
	
	public void Start () {		
		var w = 1.0f * Screen.width;	
		var h = 1.0f * Screen.height;
		aspectRatio = w / h;
			
		Vector3 scale = gameObject.transform.localScale;
		// Example: at 1920x1080 with y scale 2, x scale becomes 2 × 1.778 ≈ 3.56.
		scale.x = gameObject.transform.localScale.y * aspectRatio;
		gameObject.transform.localScale = scale;
	}
}
