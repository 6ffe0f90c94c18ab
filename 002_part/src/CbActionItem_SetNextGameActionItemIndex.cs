/// <summary>
/// Chooses which action item the mini-game manager plays next when a stored success count falls
/// inside a range. The action fires a set delay after a trigger. StartSuccessAction or
/// StartFailAction arms the timer according to bSuccessAction, and ActionStart always arms it.
/// SetSuccessCount must be called before the delay ends, because the count is compared only when
/// ActionPlay runs.
/// </summary>
[System.Serializable]
public class CbActionItem_SetNextGameActionItemIndex : UnityEngine.MonoBehaviour
{
	public int count_Success;
	
	public int condition_OverSuccessCount;
    public int condition_UnderSuccessCount;
	
	public int indexPlayActionItemIndexOnSuccess;

	public bool bSuccessAction;

	public float delayTime;

    bool bActionStart;

    public CbActionItem_SetNextGameActionItemIndex()
	{
        bSuccessAction = true;
	}
	public virtual void  Start (){
		bActionStart = false;
	}
	
	 public virtual void ResetData (){
		bActionStart = false;
	}
	
	public virtual System.Collections.IEnumerator TimeCheck (){
		while(true)
		{
			if(bActionStart)
			{
				yield return new UnityEngine.WaitForSeconds(delayTime);
				 
				ActionPlay();
				bActionStart = false;
			}

			yield return null;
		}
	}
	 public virtual void StartSuccessAction (){
		if(bSuccessAction) {
            bActionStart = true;
        }
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	 public virtual void StartFailAction (){
		if(!bSuccessAction)
			bActionStart = true;

		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}

	 public virtual void ActionStart (){
		 bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}

	 public virtual void ActionPlay (){
		  UnityEngine.Debug.Log(gameObject + " ActionPlay ");
          UnityEngine.Debug.Log(gameObject + " condition_OverSuccessCount " + condition_OverSuccessCount);
          UnityEngine.Debug.Log(gameObject + " condition_UnderSuccessCount " + condition_UnderSuccessCount);
		// 최소 성공한 갯수가 설정된 이상이면.
		if(count_Success >= condition_OverSuccessCount && count_Success < condition_UnderSuccessCount) {
			// The manager is looked up by tag each time; if no object carries the tag, the next
			// index is left unchanged.
			UnityEngine.GameObject miniGameMgrObj = UnityEngine.GameObject.FindWithTag("MiniGameMgr");
			
			if(miniGameMgrObj != null)	
			{			// 다음 액션아이템 있으면 다음 아이템으로 지정해준다.
				CbMiniGameMgr miniGameMgr = (CbMiniGameMgr)miniGameMgrObj.GetComponent("CbMiniGameMgr");

                // This only changes the index stored on the manager.
                miniGameMgr.indexPlayActionItem = indexPlayActionItemIndexOnSuccess;
			
				 UnityEngine.Debug.Log(gameObject + " miniGameMgr.indexPlayActionItem " + indexPlayActionItemIndexOnSuccess);
			}
		}
	}

    public virtual void SetSuccessCount(int count) {
        UnityEngine.Debug.Log(gameObject + " SetSuccessCount " + count);
		// Stores the count for the next ActionPlay; it can also come from the field set in the
		// inspector.
		count_Success = count;
	}
}
