/*
 * Exposes PlayAnim so other code can start a named clip on this object's required Animation
 * component.
 */
using UnityEngine;

[RequireComponent (typeof(Animation))]
[System.Serializable]
public class AnimPlay : MonoBehaviour {

	public void Start () {
	}
		
	public void Update () {		
	}
	
	public void PlayAnim(string animname) {
		animation.Play(animname);
	}
}
