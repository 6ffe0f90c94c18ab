/*
 * Rescales the object's local x position once at Start by the screen's width/height ratio divided
 * by 1.33, leaving y and z as they are.
 */
using UnityEngine;

[System.Serializable]
public class AspectRatioFit : MonoBehaviour {
	
	float aspectRatio;
	Vector3 myPosition;
	
	public void Start () {
		myPosition = gameObject.transform.localPosition;
		
		var w = 1.0f * Screen.width;	
		var h = 1.0f * Screen.height;
		aspectRatio = w / h;
		
		// A screen whose width/height equals 1.33 leaves x unchanged; at 1920x1080 the factor is
		// 1.778/1.33 ≈ 1.34, so x = 3 becomes about 4.01.
		aspectRatio /= 1.33f;
		myPosition.x = myPosition.x * aspectRatio;
			
		gameObject.transform.localPosition = myPosition;
	}
}
