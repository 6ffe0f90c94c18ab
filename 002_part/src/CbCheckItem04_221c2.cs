/*
 * Runs a step-by-step check over a set of game items, showing one at a time either in array order
 * or in random order without repeats. ResetData rebuilds the pool of unused indices and hides
 * every item, and ProcessStart shows the first one. Each success, or a failure when replay is off,
 * advances through GoToNextGameItem until the step total is reached. The check then hides itself
 * and reports success to miniGameItemScript. In random mode with an endActionItem, the success
 * count is broadcast first, and the report is delayed through the TimeCheck coroutine, with
 * bEndAction handing it the pending finish.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CbCheckItem04_221c2 : CbCheckItemBase{

	public GameObject[]	gameItems;

	public bool	bReplayModeOnFailure = true;
	public bool	bRandomSelectMode;
	/// <summary>
	/// Read only in random mode, as the number of steps before success; each step draws one index
	/// from the pool, so it can be at most gameItems.Length.
	/// </summary>
	public int	totalCount_SuccessStep;
	public int	count_SuccessStep;
	public int	count_Success;
	public GameObject	endActionItem;
	
	/// <summary>
	/// Pool of item indices not yet shown in random mode, refilled by ResetData.
	/// </summary>
	private	UnityScript.Lang.Array	checkGameItems;
	private	int	indexCurrentGameItem;
	 
	private bool bEndAction;
    // Use this for initialization	
    public override void Awake(){
    	base.Awake();
	}		
	public override void ResetData() {
		base.ResetData();	
	    Debug.Log("CheckItme04 ResetData "+this.gameObject);	
	    count_SuccessStep	= 0;
	    count_Success		= 0;
	    if(checkGameItems != null)
	    	checkGameItems.Clear();	      
	    checkGameItems = null;
	    checkGameItems = new UnityScript.Lang.Array();		    
		for(int i = 0 ; i < gameItems.Length ; ++i )
			checkGameItems.Add(i);	          	
		// -1 matches no index, so every item stays hidden until ProcessStart shows one.
		EnableGameItem(-1);
	}  
	public override void ProcessStart(){
		base.ProcessStart(); 
		Debug.Log(this.gameObject+" ProcessStart ");
		if(bRandomSelectMode){
			Debug.Log("checkGameItems "+checkGameItems);
			RandomSelectGameItem();
		}
		else{				
			EnableGameItem(count_SuccessStep);
		}
	
	}	
	public override IEnumerator TimeCheck(){	 		
	 	if(bEndAction){
	 		yield return new WaitForSeconds(0.5f);	   
	    	myGameObject.SetActive(false);
			miniGameItemScript.SuccessStep(indexCheckItem);  
			bEndAction = false; 	    
	 	}
	}
	public override void SuccessStep(){
		// Hits while miniGameItemScript is starting or moving to its next step are not counted.
		if(miniGameItemScript.bStartAction)
			return;
		if(miniGameItemScript.bProcessNextStep)
			return ;
		Debug.Log("Success Step "+this.gameObject);
		count_Success++;
		 
		GoToNextGameItem();	
	}
	
	public override void FailStep(){
		base.FailStep();
	}		
	
	public override void SuccessActionItem(){
		SuccessStep();  
	}	
	
	public override void FailActionItem(){
		if (bReplayModeOnFailure)
			ResetData();
		else
			GoToNextGameItem();	
	}		

	
	public override void GoToNextGameItem(){
		Debug.Log("GoToNextGameItem CheckItem "+this.gameObject);
		
		count_SuccessStep++;
		if(bRandomSelectMode){
			if(count_SuccessStep==totalCount_SuccessStep){
			    Debug.Log("Success CheckItem "+this.gameObject);
			    bStopProcess = true;
				Debug.Log("endActionItem "+endActionItem);		
				if(endActionItem != null){
					Debug.Log("SetSuccessCount "+count_Success);
					endActionItem.BroadcastMessage("SetSuccessCount", count_Success, SendMessageOptions.DontRequireReceiver);
					endActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					
					GameObject miniGameMgr	= GameObject.FindWithTag("MiniGameMgr");
					if(miniGameMgr != null)
						miniGameMgr.SendMessage("SetSuccessCount", count_Success, SendMessageOptions.DontRequireReceiver);	
					
					bEndAction = true;	
					// Stopping by name first keeps a single TimeCheck running.
					StopCoroutine("TimeCheck");
					StartCoroutine("TimeCheck");			
				}
				else{
					myGameObject.SetActive(false);
					miniGameItemScript.SuccessStep(indexCheckItem);						
				}
	    	}
	    	else
		    	RandomSelectGameItem();
	    }
	    else{
		    if(count_SuccessStep==gameItems.Length){
			    Debug.Log("Success CheckItem "+this.gameObject);
			    bStopProcess = true;
		    	myGameObject.SetActive(false);
				miniGameItemScript.SuccessStep(indexCheckItem);		    
		    }
		    else
		    	EnableGameItem(count_SuccessStep);		    
	   	}

    }
    public override void RandomSelectGameItem(){
		// Picks a pool position: with 3 left, Range(0, 2.99) truncates to 0, 1 or 2.
		indexCurrentGameItem	= (int)Random.Range(0f , checkGameItems.length-0.01f);		
		Debug.Log("Random indexCurrentGameItem = "+indexCurrentGameItem);
		EnableGameItem((int)checkGameItems[indexCurrentGameItem]);
		checkGameItems.RemoveAt(indexCurrentGameItem);
		
		// The total stored in CoinStateManager is the drawn pool position plus 5, so position 2
		// gives 7.
		CoinStateManager.GetInstance().SetTotalCount(indexCurrentGameItem+5);
		Debug.Log("checkGameItems "+checkGameItems);		
    }   
    
    
	public override void EnableGameItem(int currentindex){	
		Debug.Log(this.gameObject+" EnableGameItem "+currentindex);	
		for(int i = 0 ; i < gameItems.Length ; ++i ){			
			if(i==currentindex){
				gameItems[i].SetActive(true);
				// The shown item sits at local y 0, while the others are parked at y 100 and
				// deactivated.
				float aInitpostion	= 0;	
				Vector3 aInitposition	= gameItems[i].transform.localPosition;		
				aInitposition.y = aInitpostion;		
				gameItems[i].transform.localPosition= aInitposition;						
				gameItems[i].SendMessage("EnableItems", true, SendMessageOptions.DontRequireReceiver);		
				gameItems[i].SendMessage("StartAction", SendMessageOptions.DontRequireReceiver);						
			}
			else{
				float DisableInitpostion	= 100;		
				Vector3 disableInitposition	= gameItems[i].transform.localPosition;		
				disableInitposition.y		= DisableInitpostion;				
				gameItems[i].transform.localPosition= disableInitposition;			
				gameItems[i].SendMessage("EnableItems", false, SendMessageOptions.DontRequireReceiver);	
				gameItems[i].SetActive(false);	
			}
		}
	}
}
