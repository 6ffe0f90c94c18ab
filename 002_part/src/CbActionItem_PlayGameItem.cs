/*
 * Enables a linked mini-game item and starts its action a set delay after a trigger. Start and
 * ResetData keep the item disabled until then. StartSuccessAction or StartFailAction arms the
 * timer only when bSuccessAction matches the outcome, and ActionStart always arms it. Each trigger
 * restarts the TimeCheck coroutine by name, so a trigger during a pending wait starts the full
 * delay over.
 */
using UnityEngine;
[System.Serializable]
public class CbActionItem_PlayGameItem : MonoBehaviour
{
	public CbGameItemBase miniGameItem;
	public bool bSuccessAction;
	public float delayTime;
	bool bActionStart;

    public CbActionItem_PlayGameItem() {
		bSuccessAction = true;
	}

	public virtual void  Start ()
	{
		bActionStart = false;
		miniGameItem.EnableItems(false);
	}

    public virtual void ResetData() {
        bActionStart = false;
        miniGameItem.EnableItems(false);
    }

    public virtual System.Collections.IEnumerator TimeCheck (){
		while(true)
		{
			if(bActionStart)
			{
				yield return new WaitForSeconds(delayTime);
				 
				ActionPlay();
				// Clearing the flag after the action makes each arming fire once; the loop then
				// idles one frame at a time.
				bActionStart = false;
			}

			yield return null;
		}
	}

        public virtual void StartSuccessAction() {
        if(bSuccessAction)
            bActionStart = true;

        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
    }

    public virtual void  StartFailAction (){
        if(!bSuccessAction)
            bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void  ActionStart (){
		bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void  ActionPlay (){
		miniGameItem.EnableItems(true);
		miniGameItem.StartAction();
    }
}
