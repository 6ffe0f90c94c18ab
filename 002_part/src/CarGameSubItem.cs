/*
 * Game step item that picks its intro and records successes per mode using the shared CarGameInfo
 * counters. StartAction broadcasts ActionStart to startActionItem, or to startActionItem1 once the
 * current mode's counter has reached totalCount_Guide_Action. SuccessStep bumps that counter and
 * then follows one of four answer modes to fire the matching success interaction and end the step
 * through CheckEndAction. Success and failure are reported to parentActionItem by message.
 */
using UnityEngine;

[System.Serializable]
public class CarGameSubItem : CbGameItemBase
{
	public GameObject parentActionItem;
	public GameObject startActionItem1;
	/// <summary>
	/// Any value other than "rain" or "dirt" reads the car counter in StartAction, but SuccessStep
	/// bumps the car counter only for exactly "car".
	/// </summary>
	public string mode = "car";
	/// <summary>
	/// Successes needed in this mode before the guide is skipped; with the default 1, the first run
	/// uses startActionItem and every later run uses startActionItem1.
	/// </summary>
	public int totalCount_Guide_Action = 1;
	
	private CarGameInfo instance;
	
	public override void Awake()
	{
		CurrentCount = 0;
		bProcessNextStep = false;
		EnableItems ( false );
		// Started by name so StartAction can stop and restart it by the same name.
		StartCoroutine ( "TimeCheck_GameItem" );
		
		instance = CarGameInfo.GetInstance ();
	}

	public override void SendSuccessStep ()
	{
		Debug.Log ( "ActionItem GameItem Success " + this.gameObject );

		if ( parentActionItem != null )
			parentActionItem.SendMessage ( "SuccessActionItem", SendMessageOptions.DontRequireReceiver );
	}
	
	public override void SendFailStep ()
	{
		Debug.Log ( "ActionItem GameItem Fail " + this.gameObject );

		// With replay on failure the step resets in place and the parent is never told about the
		// failure.
		if ( bReplayModeOnFailure )
			ResetData ();
		else
		{
			if ( parentActionItem != null )
				parentActionItem.SendMessage ( "FailActionItem", SendMessageOptions.DontRequireReceiver );
		}
	}

	public override void StartAction ()
	{
		Debug.Log ( this.gameObject + " GameItem StartAction" );
		
		if ( startActionItem != null )
		{
			ResetData ();
			
			bStartAction = true;
			
			switch ( mode )
			{
				case "rain" :
					// Example: with totalCount_Guide_Action 1, a rain count of 0 broadcasts to
					// startActionItem; after one rain success the count is 1 and startActionItem1
					// is used.
					if ( instance.GetRainEventCount ()  >= totalCount_Guide_Action )
						startActionItem1.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
					else
						startActionItem.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				break;
				
				case "dirt" :
					if ( instance.GetDirtEventCount()  >= totalCount_Guide_Action )
						startActionItem1.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
					else
						startActionItem.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				break;
				
				default :
					if ( instance.GetCarEventCount ()  >= totalCount_Guide_Action )
						startActionItem1.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
					else
						startActionItem.BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				break;
			}
		}	
		else
		{
			bStartAction = false;
			
			ResetData ();
			
			ProcessStart ();
		}
				
		// Stopping first restarts the timer from zero instead of running two copies.
		StopCoroutine ( "TimeCheck_GameItem" );
		StartCoroutine ( "TimeCheck_GameItem" );
	}

	public override void SuccessStep ( int index_checkitem )
	{
		// The counter is bumped on every call, before the mode branches, so multi-answer mode adds
		// one per correct answer rather than one per finished step.
		switch ( mode )
		{
			case "car" :
				instance.SetCarEventCount ();
			break;
			
			case "rain" :
				instance.SetRainEventCount ();
			break;
			
			case "dirt" :
				instance.SetDirtEventCount ();
			break;
			
			default :
				
			break;
		}

		bProcessNextStep = true;

		if ( bMultiAnswerMode == true )
		{
			CurrentCount++;

			Debug.Log ( "GameItem SuccessStep CurrentCount " + CurrentCount );
			Debug.Log ( "GameItem SuccessStep checkItems.Count " + checkItems.Count );

			if ( success_InteractionItems != null && success_InteractionItems.Count > 0 )
			{
				if ( index_checkitem < success_InteractionItems.Count )
				{
					Debug.Log ( "GameItem success_InteractionItems " + index_checkitem );

					success_InteractionItems[index_checkitem].BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				}
			}

			// The step completes only once every check item is answered; e.g. with 3 checkItems,
			// the third success makes CurrentCount 3 and ends it.
			if ( checkItems.Count == CurrentCount )
			{
				bSuccessStep = true;

				EnableItems ( false );

				CheckEndAction ();
				
				if ( bMultiAnswerMode_CheckBoxReCheck == true )
					StopCoroutine ( "TimeCheck_MultiAnswerReCheck" );
			}
			else
			{
				// While answers remain, the recheck timer restarts so it measures time since the
				// latest correct answer.
				if ( bMultiAnswerMode_CheckBoxReCheck == true )
				{
					StopCoroutine ( "TimeCheck_MultiAnswerReCheck" );
					StartCoroutine ( "TimeCheck_MultiAnswerReCheck" );
				}
			}
		}
		else if ( bSelectMode == true )
		{
			if ( success_InteractionItems != null && success_InteractionItems.Count > 0 )
			{
				if ( index_checkitem < success_InteractionItems.Count )
				{
					Debug.Log ( "GameItem success_InteractionItems " + index_checkitem );

					success_InteractionItems[index_checkitem].BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
				}
			}

			bSuccessStep = true;
	
			EnableItems ( false );
			
			CheckEndAction ();
		}
		else if ( bIndexMode == true )
		{
			CurrentCount++;
	
			if ( success_InteractionItems != null && success_InteractionItems.Count > 0 && index_checkitem < success_InteractionItems.Count )
			{
				Debug.Log ( "success_InteractionItems ActionStart " + this.gameObject );
			
				success_InteractionItems[index_checkitem].BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
			}
			
			bSuccessStep = true;
	
			EnableItems ( false );
			
			CheckEndAction ();
		}
		else
		{
			// Success interactions fire in order of successes: the first fires item 0, the second
			// item 1, and any beyond the list fire nothing.
			CurrentCount++;
	
			if ( success_InteractionItems != null && success_InteractionItems.Count > 0 && CurrentCount <= success_InteractionItems.Count )
			{
				Debug.Log ( "success_InteractionItems ActionStart " + this.gameObject );
			
				success_InteractionItems[CurrentCount-1].BroadcastMessage ( "ActionStart", SendMessageOptions.DontRequireReceiver );
			}
			
			bSuccessStep = true;
	
			EnableItems ( false );
			
			CheckEndAction ();
		}
	}
}
