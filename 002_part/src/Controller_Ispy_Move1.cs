/*
 * Handles clicks in an I-spy scene. A left-click ray from the main camera that hits a
 * CollisionBox-tagged object stores that object as the target and tells CameraController to move,
 * while any other hit stops movement and clears the target. SetTargetCamera then aims the camera
 * action at that target, starts the reaction whose item shares its name, disables the matched
 * answer's collider and starts the ending once all answers are found. findCount and bItemEnd
 * persist across calls.
 */
using System;
using UnityEngine;

[Serializable]
public class Controller_Ispy_Move1 : MonoBehaviour
{
	private bool bItemEnd;

	private bool bMoveCam;

	public NavMeshAgent agent;

	public GameObject CameraController;
	
	public GameObject actionItem_MoveCam;
	
	public GameObject[] actionItem_FindItem;
	
	public GameObject[] actionItem_FindEndItem;
	
	public GameObject[] actionItem_FindInteractionItem;
	
	public GameObject actionItem_Ending;
	
	public GameObject[] interactionItems;
	
	public GameObject[] answerItems;
	
	public GameObject temp_CamPos;
	
	public AudioSource sound_GameEnding;
	
	public AudioSource sound_ItemGrab;
	
	public AudioSource[] sound_InteractionItems;
	
	private GameObject targetObject;
	
	private int findCount;

	public virtual void Start()
	{
		findCount = 0;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if (Time.timeScale == 0)
				{
					return;
				}
				if (hit.transform.tag == "CollisionBox")
				{
					bMoveCam = true;
					IsMove(bMoveCam);
					targetObject = hit.transform.gameObject;
				}
				else
				{
					bMoveCam = false;
					IsMove(bMoveCam);
					targetObject = null;
					Debug.Log("Click is Not CollisionBox =" + hit.transform.gameObject.name);
				}
			}
		}
	}

	public virtual void IsMove(bool isMove)
	{
		CameraController.SendMessage("SetMove", isMove, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Acts once per accepted click: bMoveCam is cleared first, so repeated calls without a new
	/// CollisionBox click do nothing.
	/// </summary>
	public virtual void SetTargetCamera()
	{
		if (bMoveCam)
		{
			bMoveCam = false;
			if (targetObject != null)
			{
				// This first target is replaced below when the object matches an interaction or
				// answer item by name, because those branches send temp_CamPos instead.
				actionItem_MoveCam.SendMessage("SetTarget", targetObject, SendMessageOptions.DontRequireReceiver);
				Vector3 camPos;
				int itemIndex = 0;
				GameObject[] interactions = interactionItems;
				for (int i = 0; i < interactions.Length; i++)
				{
					GameObject interactionItem = interactions[i];
					if (!(targetObject.name != interactionItem.name))
					{
						actionItem_FindInteractionItem[itemIndex].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						// Both branches move temp_CamPos to the target shifted by -1 on z, so a
						// target at (2, 0, 5) gives (2, 0, 4).
						switch (itemIndex)
						{
						case 0:
							temp_CamPos.transform.position = targetObject.transform.position;
							camPos = temp_CamPos.transform.position;
							camPos.z = camPos.z - 1;
							temp_CamPos.transform.position = camPos;
							actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
							break;
						default:
							temp_CamPos.transform.position = targetObject.transform.position;
							camPos = temp_CamPos.transform.position;
							camPos.z = camPos.z - 1;
							temp_CamPos.transform.position = camPos;
							actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
							break;
						}
						break;
					}
					itemIndex++;
				}
				itemIndex = 0;
				GameObject[] answers = answerItems;
				for (int j = 0; j < answers.Length; j++)
				{
					GameObject answerItem = answers[j];
					if (!(targetObject.name != answerItem.name))
					{
						Debug.Log("target id : " + itemIndex + " name=" + answerItem.name);
						temp_CamPos.transform.position = targetObject.transform.position;
						// Only the three named shapes get the z shift, and any other answer name
						// leaves temp_CamPos on the target itself.
						switch (answerItem.name)
						{
						case "CheckItem01_triangle":
							camPos = temp_CamPos.transform.position;
							camPos.z = camPos.z - 1;
							temp_CamPos.transform.position = camPos;
							Debug.Log("CheckItem01_triangle");
							break;
						case "CheckItem02_circle":
							camPos = temp_CamPos.transform.position;
							camPos.z = camPos.z - 1;
							temp_CamPos.transform.position = camPos;
							Debug.Log("CheckItem02_circle");
							break;
						case "CheckItem03_square":
							camPos = temp_CamPos.transform.position;
							camPos.z = camPos.z - 1;
							temp_CamPos.transform.position = camPos;
							Debug.Log("CheckItem03_square");
							break;
						}
						actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
						findCount++;
						// When this find brings the count up to answerItems.Length, for example
						// the third of three, the end reaction at the same index replaces the find
						// reaction.
						if (findCount == answerItems.Length)
						{
							actionItem_FindEndItem[itemIndex].SendMessage("SetIndex", itemIndex, SendMessageOptions.DontRequireReceiver);
							actionItem_FindEndItem[itemIndex].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
							actionItem_FindEndItem[itemIndex].SendMessage("SetObject", answerItems[itemIndex], SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							actionItem_FindItem[itemIndex].SendMessage("SetIndex", itemIndex, SendMessageOptions.DontRequireReceiver);
							actionItem_FindItem[itemIndex].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
							actionItem_FindItem[itemIndex].SendMessage("SetObject", answerItems[itemIndex], SendMessageOptions.DontRequireReceiver);
						}
						// Turning off the matched answer's collider keeps later rays from hitting
						// it, so it is counted once.
						answerItems[itemIndex].collider.enabled = false;
						break;
					}
					itemIndex++;
				}
				// bItemEnd ensures the ending starts only once, even if SetTargetCamera runs again
				// after every answer is found.
				if (!bItemEnd && findCount == answerItems.Length)
				{
					bItemEnd = true;
					actionItem_Ending.SetActive(true);
					actionItem_Ending.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
				actionItem_MoveCam.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
