/*
 * A hold-to-fill button that must first be armed by ActionStart. Pressing and holding then reveals
 * actionItem entries one by one at each timeInterval, and reaching count entries ends the game
 * through endActionItem. Releasing early resets the timer and counter and triggers failActionItem.
 * Presses are ignored while paused or before arming.
 */
using UnityEngine;

[System.Serializable]
public class RefuelGameController : MonoBehaviour{
	public 	GameObject	normalIcon;
	public 	GameObject	pressIcon;	
	public 	GameObject[]	actionItem;	
	public	GameObject	startActionItem;	
	public	GameObject	endActionItem;	
	public	GameObject	failActionItem;	
	public 	GameObject	touchWaitEff;	

	public	float	timeInterval	= 1.5f;	
	public 	AudioSource	pressSound;
	public 	AudioSource	releaseSound;
	private	bool	bButtonPress;
	private	int	count		= 5;
	private	float	addedTime;
	private	float	limitedTime	= 1.5f;
	private	int	curCount;
	private bool	bEndGame;
	private bool	bActionStart		= false ;
    // Use this for initialization	
    public void Awake(){
    	// limitedTime holds the next reveal deadline, starting one interval after the press.
    	limitedTime	= timeInterval;

    }		
    public void OnMouseDown() {
	    if(Time.timeScale == 0) return;
        if(!bActionStart || bEndGame)
        	return ;
        pressSound.Play();
        bButtonPress	= true;	
        touchWaitEff.SetActive(false);
        normalIcon.SetActive(false);
        pressIcon.SetActive(true);
    }    
	public void OnMouseUp() {
		if(!bActionStart)
			return ;
    	if(Time.timeScale == 0) return;
        normalIcon.SetActive(true);
        pressIcon.SetActive(false);
        // After the game ends, a release only restores the icons, with no fail action.
        if(bEndGame)
        	return ;
        releaseSound.Play();
        bButtonPress	= false;	
        addedTime 		= 0;
        curCount		= 0;
        limitedTime		= timeInterval;
		failActionItem.SetActive(true);	
		failActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);	
		
    }	
	public void ActionStart(){
		bActionStart	= true;
		startActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);	
	}
    public void Update () {
        if(!bActionStart || bEndGame)
        	return ;
        if(bButtonPress){
        	addedTime	+= Time.deltaTime;        	
        	// With timeInterval 1.5, items appear once held time exceeds 1.5, 3.0, 4.5 s and so
        	// on, since each reveal pushes the deadline one interval later.
        	if(addedTime > limitedTime){
		        // actionItem needs at least count entries, as curCount runs from 0 to count-1.
		        actionItem[curCount].SetActive(true);	
		        actionItem[curCount].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);	
		        
        		limitedTime	+= timeInterval;	        		
		        curCount ++;
		        if(curCount >= count){	
		        	bEndGame	= true;	        	
		        	endActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);	
		        }	        	
        	}   	 
        } 
    }   	
    /// <summary>
    /// Replaces the default of 5 reveals needed to finish.
    /// </summary>
    public void SetTotalCount(int totalCount){
    	count	= totalCount;
    }
}
