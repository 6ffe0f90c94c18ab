/*
 * On start, tweens targetObj linearly to twice its current local scale on every axis over 0.6
 * seconds.
 */
using UnityEngine;

[System.Serializable]
public class GreatlyZoomingObject : MonoBehaviour
{
	//check component
	public GameObject targetObj;
	
	public virtual void Start ()
	{
		iTween.ScaleTo(targetObj.gameObject, iTween.Hash("x", targetObj.gameObject.transform.localScale.x * 2f,
														 "y", targetObj.gameObject.transform.localScale.y * 2f, 
														 "z", targetObj.gameObject.transform.localScale.z * 2f, 
														 "easeType", "linear", "time", 0.6f));
	}
	
	public virtual void Update ()
	{
	}
}
