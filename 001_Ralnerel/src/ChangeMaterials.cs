/*
 * On Start, gives each object in changeObject the material at the same index in changeMaterial,
 * and skips any pair where either entry is null.
 */
using UnityEngine;

public class ChangeMaterials : MonoBehaviour {

	public GameObject[] changeObject;
	public Material[] changeMaterial;
	public ChangeMaterials()
	{
	}

	// Use this for initialization
	void Start () {
		ChangeMaterial ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ChangeMaterial()
	{
		for (int i = 0; i < changeObject.Length && i < changeMaterial.Length; i++) {
			if (changeObject[i] != null && changeMaterial[i] != null)
			{
				changeObject [i].renderer.material = changeMaterial [i];
			}
		}
	}
}
