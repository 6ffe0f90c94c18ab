/*
 * Every waitingTime seconds (default 10), broadcasts ActionStart to waitingActionItem and its
 * children. The timer restarts from the moment it fired.
 */
using UnityEngine;

[System.Serializable]
public class simpleWaitingAction : MonoBehaviour
{
	public GameObject waitingActionItem;
	public float waitingStartTime;
	public float waitingTime = 10;
	
	public virtual void Start ()
	{
		waitingStartTime = Time.time;	
	}
	
	public virtual void Update ()
	{
		if ((Time.time - waitingStartTime) > waitingTime)
		{
			waitingStartTime = Time.time;
			waitingActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
	}
}
