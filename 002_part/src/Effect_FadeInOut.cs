/*
 * While bFadeInOut is set, Update ping-pongs the material's alpha between minAlphaValue and
 * maxAlphaValue at speed units per second. StartEffect restarts the cycle beginning with a
 * fade-out. StopEffect halts it with alpha at maxAlphaValue.
 */
using UnityEngine;

[System.Serializable]
public class Effect_FadeInOut : MonoBehaviour {

	public float	speed = 1.0f;
	
	GameObject myGameObject;	
	bool bFadeInOut = true;
	/// <summary>
	/// Starting with bFadeIn true, the object fades in from its current alpha as soon as Update
	/// runs.
	/// </summary>
	bool bFadeIn = true;
	bool bFadeOut = false;
	
	public float	minAlphaValue = 0.0f;
	public float	maxAlphaValue = 1.0f;
	
	public void Start () {
		myGameObject = gameObject;		
	}
	
	public void StartEffect() {
		bFadeInOut = true;
		bFadeIn = false;	
		bFadeOut = true;
	}
	public void StopEffect() {
		// myGameObject is set in Start, so calling StopEffect before Start does nothing.
		if(myGameObject != null) {
			bFadeInOut = false;
			Color color = myGameObject.renderer.material.color;
			color.a = maxAlphaValue;
			myGameObject.renderer.material.color = color;
		}
	}
	
	public void Update () {
		if(bFadeInOut) {
			if(bFadeIn) {
				// Uses <= so alpha overshoots the max by one step before being clamped. For
				// example, at alpha 0.99 with speed 1 and dt 0.02 it becomes 1.01, and the next
				// frame clamps it to 1 and flips direction.
				if (myGameObject.renderer.material.color.a <= maxAlphaValue) {
					Color color = myGameObject.renderer.material.color;
					color.a += Time.deltaTime * speed;
					myGameObject.renderer.material.color = color;					
				}
				else {
					Color color = myGameObject.renderer.material.color;
					color.a = maxAlphaValue;
					myGameObject.renderer.material.color = color;
					bFadeIn = false;
					bFadeOut = true;
				}
			}
			// This check runs in the same frame as a fade-in flip, so the frame that clamps to the
			// max also starts decreasing. A fade-out flip waits until the next frame to start
			// rising.
			if(bFadeOut) {
				if (myGameObject.renderer.material.color.a > minAlphaValue) {
					Color color = myGameObject.renderer.material.color;
					color.a -= Time.deltaTime * speed;
					myGameObject.renderer.material.color = color;					
				}
				else {
					Color color = myGameObject.renderer.material.color;
					color.a = minAlphaValue;
					myGameObject.renderer.material.color = color;
					bFadeIn = true;
					bFadeOut = false;
				}
			}
		}
	}
}
