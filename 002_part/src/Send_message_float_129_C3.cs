/*
 * After ActionStart, waits delayTime seconds and then sends string_Message with float_value to
 * obj_Target once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Send_message_float_129_C3 : MonoBehaviour
{
	public float float_value;
	public float delayTime;
	public string string_Message = "";
	public GameObject obj_Target;

	private bool bActionStart;

	public virtual void Start()
	{
		bActionStart = false;
	}

	public virtual IEnumerator TimeCheck()
	{
		while ( true )
		{
			if ( bActionStart )
			{
				yield return new WaitForSeconds ( delayTime );

				ActionPlay ();

				bActionStart = false;
			}

			yield return null;
		}
	}

	public virtual void ActionStart()
	{
		bActionStart = true;

		// Restarting the coroutine means a repeated ActionStart restarts the delay instead of
		// queuing a second send.
		StopCoroutine ( "TimeCheck" );
		StartCoroutine ( "TimeCheck" );
	}

	public virtual void ActionPlay()
	{
		obj_Target.SendMessage ( string_Message, float_value, SendMessageOptions.DontRequireReceiver );
	}

	public virtual void Main () {}
}
