/*
 * Each frame has a 1 in 60 chance to play a randomly chosen clip from playSoundObject on this
 * object's AudioSource.
 */
using System;
using UnityEngine;

[Serializable]
public class rndPlaySound : MonoBehaviour
{
	public AudioClip[] playSoundObject;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if ( UnityEngine.Random.Range( 0,60 ) == 0 )
		{
			int num = UnityEngine.Random.Range( 0,playSoundObject.Length );
			audio.PlayOneShot( playSoundObject[ num ] );
		}
	}
}
