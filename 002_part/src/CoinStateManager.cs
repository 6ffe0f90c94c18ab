/*
 * Holds one coin selection state and total count, created lazily by GetInstance and shared by
 * every caller. QuitGamePlay drops the instance, so the next GetInstance starts again from
 * not-selected with a count of 5.
 */
using UnityEngine;

[System.Serializable]
public class CoinStateManager{
	static	CoinStateManager	instance;
	/// <summary>
	/// Left at the default 0, which keeps it distinct from COIN_DONT_SELECT (1).
	/// </summary>
	public	static 	int COIN_SELECT;
	public	static 	int COIN_DONT_SELECT			= 1;
	private int 	state;
	private int 	totalCount;
	
	private CoinStateManager(){
		state	 = COIN_DONT_SELECT;
		totalCount = 5;
	}

	public static CoinStateManager GetInstance() {
		if(instance == null)
			instance	= new CoinStateManager();
        return instance;
    }

    public virtual void QuitGamePlay()
    {	
        instance	= null;
    }

    public virtual void SetState(int curState){
        state	= curState;
    }

    public virtual int GetState(){
        return state;
    }
	public virtual void SetTotalCount(int count){
		totalCount = count;
	}
	public virtual int GetTotalCount(){
        return totalCount;
    }
}
