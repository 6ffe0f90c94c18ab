/*
 * Gives the object one material picked at random from materialArray at Start; the int range's
 * upper bound is exclusive, so every entry can be chosen.
 */
using System;
using UnityEngine;

[Serializable]
public class ChooseRandomMaterial_S101_C1 : MonoBehaviour
{
	public Material[] materialArray;

	//	Use this for initialization
	public virtual void Start ()
	{
		gameObject.renderer.material = materialArray [UnityEngine.Random.RandomRange (0, materialArray.Length)];
	}
	
	//	Update is called once per frame
	public virtual void Update ()
	{
	}
}
