/*
 * Blocks repeat clicks: a click while check is true disables the collider and check for three
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class PfOnClickCheck : MonoBehaviour 
{
	public bool check;
	
	void OnClick()
	{
		if(check)
		{
			collider.enabled = false;
			StartCoroutine("WaitClick");
			check = false;
		}
	}
	
	IEnumerator WaitClick()
	{
		yield return new WaitForSeconds(3f);
		collider.enabled = true;
		check = true;
	}
}
