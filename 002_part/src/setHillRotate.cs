/*
 * On start, queues five linear iTween rotations that take tmpObject's X angle to -10, 10, 0, -10
 * and 0 degrees. For the object named car_orange, each delay equals the previous delay plus its
 * time, so the tweens run back to back. For example, 1.0 + 1.3 gives the second delay of 2.3, and
 * the last tween ends at 13.3 seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class setHillRotate : MonoBehaviour
{
	//check component
	public GameObject tmpObject;
	
	public virtual void Start ()
	{
		string name = tmpObject.name;
		
		if (name == "car_orange")
		{
			iTween.RotateTo(tmpObject, iTween.Hash("x",-10 ,"easeType",iTween.EaseType.linear,"delay",1.0f,"time",1.3f));
			iTween.RotateTo(tmpObject, iTween.Hash("x", 10, "easeType",iTween.EaseType.linear,"delay",2.3f,"time",4.5f));
			iTween.RotateTo(tmpObject, iTween.Hash("x", 0, "easeType",iTween.EaseType.linear,"delay",6.8f,"time",2.5f));
			iTween.RotateTo(tmpObject, iTween.Hash("x",-10 ,"easeType",iTween.EaseType.linear,"delay",9.3f,"time",1.5f));
			iTween.RotateTo(tmpObject, iTween.Hash("x", 0, "easeType",iTween.EaseType.linear,"delay",10.8f,"time",2.5f));
		}
		else
		{
			// These timings are shorter. Here 4.2 + 1.35 = 5.55, so there is a 0.3 second hold
			// before the fourth tween starts at 5.85, and the sequence ends at 8.15 seconds.
			iTween.RotateTo(tmpObject, iTween.Hash("x",-10 ,"easeType",iTween.EaseType.linear,"delay",1.0f,"time",0.8f));
			iTween.RotateTo(tmpObject, iTween.Hash("x", 10, "easeType",iTween.EaseType.linear,"delay",1.8f,"time",2.4f));
			iTween.RotateTo(tmpObject, iTween.Hash("x", 0, "easeType",iTween.EaseType.linear,"delay",4.2f,"time",1.35f));
			iTween.RotateTo(tmpObject, iTween.Hash("x",-10 ,"easeType",iTween.EaseType.linear,"delay",5.85f,"time",0.9f));
			iTween.RotateTo(tmpObject, iTween.Hash("x", 0, "easeType",iTween.EaseType.linear,"delay",6.75f,"time",1.4f));
		}
	}
}
