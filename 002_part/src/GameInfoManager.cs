/*
 * Lazily created, process-wide singleton that holds one guide-action counter. GetInstance builds
 * the instance on first use. QuitGamePlay drops it, so the next GetInstance returns a fresh
 * instance whose count is back at zero.
 */
using UnityEngine;

[System.Serializable]
public class GameInfoManager {
    //인스턴스 생성해두기
    [System.NonSerialized]
    private static GameInfoManager instance = null;
	private int count_guide_action = 0;

    //생성자.. private 이어야함
    private GameInfoManager() { }

    public static GameInfoManager GetInstance() {
        //인스턴스가 할당 안됬으면 생성 할당!
        if (instance == null) {
            instance = new GameInfoManager();

        }

        //할당된 인스턴스 반환
        return instance;
    }
	
	public virtual int GetGuideActionCount()
	{
		return count_guide_action;
	}
	
	public virtual void SetGuideActionCount( int value_Count)
	{
		count_guide_action = value_Count;
	}
	
	public virtual void QuitGamePlay()
	{
		instance = null; 
	}
}
