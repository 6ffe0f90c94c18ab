/*
 * Plays the assigned Animation's default clip on SetFollowStar, and does nothing if no Animation
 * is assigned.
 */
using UnityEngine;

[System.Serializable]
public class CheckBox_AnimPlay : MonoBehaviour
{
	public Animation anim;
	
	//-------------------------------------------
	public virtual void  SetFollowStar (){
		if(anim != null)
			anim.Play();
	}
	
	public virtual void  Main (){}
}
