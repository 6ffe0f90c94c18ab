/*
 * A serializable wrapper around an array of SecondStepArray, adding a third level of nesting that
 * the inspector can still edit.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ThirdStepArray
{
	public SecondStepArray[] SecondStep_Obj ;
}
