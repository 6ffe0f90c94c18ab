/*
 * Sets bCheckOnce to true at Start and leaves it true if it was already set.
 */
using UnityEngine;

public class newPlatBlind : MonoBehaviour
{
	public bool bCheckOnce;
	void Start ()
	{
		if(!bCheckOnce)
		{		
			bCheckOnce = true;
		}
	}
}
