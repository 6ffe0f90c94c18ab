/*
 * When targetObj enters this object's trigger and deleyTime seconds have passed, sends
 * stringMessage to sendMessageObj, shows eff, plays sound and, if selfDisable is set, disables
 * itself. Leaving the trigger hides eff and stops the sound.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class onTriggerEnter_sendmessage : MonoBehaviour
{
	public float deleyTime = 0;
	public string stringMessage = string.Empty;
	public GameObject sendMessageObj;
	public GameObject targetObj;

	public GameObject eff;

	public bool selfDisable;	
	
	public AudioSource sound;
	public bool requireReceiver;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Runs as a coroutine, so any collider entering starts the wait, and the check against
	/// targetObj happens after the delay.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter ( Collider other  )
	{
		yield return new WaitForSeconds( deleyTime );

		if ( other.gameObject == targetObj )
		{
			// With requireReceiver set, this object is passed as the message argument, and Unity
			// reports an error if no receiver handles the message.
			if ( !requireReceiver )
				sendMessageObj.SendMessage( stringMessage,SendMessageOptions.DontRequireReceiver );
			else
				sendMessageObj.SendMessage( stringMessage,gameObject );

			if ( eff  != null )
				eff.SetActive( true );
			if (sound != null)
				sound.Play();
			if ( selfDisable )
				gameObject.SetActive( false );
		}
	}

	public virtual void OnTriggerExit ( Collider other  )
	{
		if ( eff  != null )
			eff.SetActive( false );
		if (sound != null)
			sound.Stop();
	}
}
