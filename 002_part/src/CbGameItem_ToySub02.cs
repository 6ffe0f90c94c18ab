/*
 * A game item like the other toy item that also picks which interaction to play on success from
 * two lists. The pick depends on the shared guide-action count held by GameInfoManager. Once that
 * count reaches totalCount_Guide_Action, success_InteractionItems1 is preferred over the inherited
 * success_InteractionItems. Every success then raises the shared count by one. Outcomes go to
 * parentActionItem, and failures can replay the item as ResetDataToy describes.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CbGameItem_ToySub02 : CbGameItemBase
{
	public GameObject parentActionItem;
	public bool bFailOncePlay = true;
	public int totalCount_SuccessStep = 0;
	public int count_Success = 0;
	/// <summary>
	/// GetInstance starts the count at zero, and the code here only raises it. With the default of
	/// -1 the threshold test therefore passes, and the second list is used whenever it has an entry
	/// for the index.
	/// </summary>
	public int totalCount_Guide_Action = -1;
	public float successStepDelayTime2 = 1.0f;
	public List<GameObject> success_InteractionItems1 = new List<GameObject>();
	bool bAction2Start;
	
	public override void Awake()
	{
		CurrentCount = 0;
		bProcessNextStep = false;
		EnableItems(false);
		StartCoroutine("TimeCheck_GameItem");
	}
	
	/// <summary>
	/// Handles three modes in order of precedence: multi-answer, select, then sequential. The guide
	/// count is read before it is raised at the end of this method. So the threshold test in a call
	/// sees the count from before that success.
	/// </summary>
	public override void SuccessStep( int index_checkitem) 
	{
		bProcessNextStep = true;
		if( bMultiAnswerMode == true ){
			CurrentCount++;
			count_Success++;
			if( success_InteractionItems != null && success_InteractionItems.Count != 0 ){
				if( index_checkitem < success_InteractionItems.Count ){
					Debug.Log("GameItem success_InteractionItems " + index_checkitem);
					if( GameInfoManager.GetInstance().GetGuideActionCount() >= totalCount_Guide_Action && success_InteractionItems1 != null && index_checkitem < success_InteractionItems1.Count ){
						// The longer delay is written into the inherited field, and nothing here
						// puts the old value back, so it stays in force for later steps.
						successStepDelayTime = successStepDelayTime2;
						success_InteractionItems1[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
					else
						success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
			}
			// The step completes only once every check item has been answered. For example, three
			// check items need three successful calls before CheckEndAction runs.
			if( checkItems.Count == CurrentCount ){
				bSuccessStep = true;
				EnableItems(false);
				CheckEndAction();
			}
		}else{
			// In select mode a single correct pick ends the step. The picked item's index chooses
			// the interaction.
			if( bSelectMode == true ){
				if( success_InteractionItems != null && success_InteractionItems.Count != 0 ){
					if( GameInfoManager.GetInstance().GetGuideActionCount() >= totalCount_Guide_Action && success_InteractionItems1 != null && index_checkitem < success_InteractionItems1.Count ){
						successStepDelayTime = successStepDelayTime2;
						success_InteractionItems1[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
					else{
						// In this branch the index is checked only against the list actually used.
						if( index_checkitem < success_InteractionItems.Count )
							success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
				}
				bSuccessStep = true;
				EnableItems(false);
				CheckEndAction();
			}else{
				// In sequential mode the item's own index is ignored. The Nth success plays the
				// Nth interaction, so CurrentCount 1 plays entry 0. Successes past the end of the
				// list play nothing.
				CurrentCount++;
				if( success_InteractionItems != null && success_InteractionItems.Count != 0 ){
					if( CurrentCount <= success_InteractionItems.Count ){
						Debug.Log("success_InteractionItems ActionStart " + gameObject);
						success_InteractionItems[CurrentCount-1].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
				}
				else{
					// The second list is tried here only when the first list is empty or missing,
					// and only after the guide threshold is reached.
					if( GameInfoManager.GetInstance().GetGuideActionCount() >= totalCount_Guide_Action ){
						if( success_InteractionItems1 != null && index_checkitem < success_InteractionItems1.Count ){
							success_InteractionItems1[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				bSuccessStep = true;
				EnableItems(false);
				CheckEndAction();
			}
		}
		// Runs after every branch, so each success call counts as one guide action, whatever the
		// mode.
		int count = 0;
		count = GameInfoManager.GetInstance().GetGuideActionCount();
		count++;
		GameInfoManager.GetInstance().SetGuideActionCount(count);
	}
	
	public override void SendSuccessStep()
	{
		Debug.Log("ActionItem GameItem Success " + gameObject);
		if( parentActionItem != null )
			parentActionItem.SendMessage("SuccessActionItem", SendMessageOptions.DontRequireReceiver);
	}
	
	public override void SendFailStep()
	{
		Debug.Log("ActionItem GameItem Fail " + gameObject);
		if( bReplayModeOnFailure == true ){
			if( bFailOncePlay == true )
				ResetDataToy();
			else
				ResetData();
		}else{
			if( parentActionItem != null )
				parentActionItem.SendMessage("FailActionItem", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual new void ResetDataToy()
	{
		CurrentCount = 0;
		foreach( GameObject childObject in checkItems ){
			if( childObject != null ){
				childObject.SetActive(true);
				childObject.SendMessage("DynamicSetGameItem", gameObject, SendMessageOptions.DontRequireReceiver);
				childObject.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
			}
		}
		foreach( GameObject childObject in wrongCheckItems ){
			if( childObject != null ){
				childObject.SendMessage("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
				childObject.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
				childObject.SetActive(false);
			}
		}
	}
}
