/*
 * Lazily created shared holder of the hose selection flag, which the drag handler sets and the
 * trigger and area checks read. QuitGamePlay discards it, so the next GetInstance starts as not
 * selected.
 */
using UnityEngine;

[System.Serializable]
public class HoseStateManager{
	[System.NonSerialized]
	static	HoseStateManager	instance;
	private int 	state;
	/// <summary>
	/// Defaults to 0, distinct from HOSE_DONT_SELECT.
	/// </summary>
	public	static 	int HOSE_SELECT;
	public	static 	int HOSE_DONT_SELECT			= 1;


	
	private HoseStateManager(){
		state	 = HOSE_DONT_SELECT;
	}

	public static HoseStateManager GetInstance() {
		if(instance == null)
			instance	= new HoseStateManager();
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
}
