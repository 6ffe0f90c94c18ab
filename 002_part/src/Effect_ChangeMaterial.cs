/*
 * Swaps this object's renderer material for the entry at the given index of materialsArray.
 */
using UnityEngine;

[System.Serializable]
public class Effect_ChangeMaterial : MonoBehaviour {
	
	public Material[]	materialsArray;

	public void Start () {
	}
	
	public void Update () {
	
	}
	
	public void ChangeMaterial(int index) {
		gameObject.renderer.material = materialsArray[index];
	}
}
