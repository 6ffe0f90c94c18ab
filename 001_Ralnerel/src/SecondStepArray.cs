/*
 * A serializable wrapper around a GameObject array, so nested arrays of objects can be edited in
 * the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SecondStepArray
{
	public GameObject[] Obj ;
}
