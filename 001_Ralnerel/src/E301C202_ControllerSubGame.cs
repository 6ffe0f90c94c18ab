 using UnityEngine;

public class E301C202_ControllerSubGame : MonoBehaviour {

	public E301C2_RandomItemIndex randomItemIndex;
	public GameObject[] guideCutscene;
	public GameObject[] ui01;
	public GameObject[] ui02;
    public GameObject[] guideEffect;
    public GameObject dimWall;

	public GameObject controller;
	public GameObject actionItemPlayer;

	private int curItemIndex;
	private GameObject successObj;
	
	/// <summary>
	/// index를 이용해서 Game Start
	/// </summary>
	/// <param name="index">게임 시작 칸</param>
	private void GuidePlay(int index)
	{
        dimWall.SetActive(true);
		curItemIndex = GetRealIndex(index);
		guideCutscene[curItemIndex].SetActive(true);
		
		// 해당 가이드 인덱스를 액션 플레이어에 세팅
		actionItemPlayer.SendMessage("SetIndex", curItemIndex, SendMessageOptions.DontRequireReceiver);
		SetUIMenu();
	}
	
	/// <summary>
	/// 다른 카테고리의 정답 객체 index도 더해준 인덱스를 가져옴
	/// </summary>
	/// <returns>실제 정답 객체의 index</returns>
	/// <param name="index">자신 카테고리의 정답이 되는 객체 index</param>
	private int GetRealIndex(int index)
	{
		int realIndex = randomItemIndex.GetItemIndexOf(index);
		
		for(int i=0; i<index; i++) realIndex += randomItemIndex.itemTotalCount[i];
		return realIndex;
	}
	
	/// <summary>
	/// 정답 오답 UI Menu Setting
	/// </summary>
	private void SetUIMenu()
	{
		ui01[curItemIndex].SetActive(true);
		ui02[curItemIndex].SetActive(true);
		int value = Random.Range(0, 2);
		
		if(value == 0)
		{
			ui01[curItemIndex].SendMessage("MoveLeft", SendMessageOptions.DontRequireReceiver);
			ui02[curItemIndex].SendMessage("MoveRight", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			ui01[curItemIndex].SendMessage("MoveRight", SendMessageOptions.DontRequireReceiver);
			ui02[curItemIndex].SendMessage("MoveLeft", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	/// <summary>
	/// UI Menu event trigger
	/// </summary>
	/// <param name="_successObj">Success object.</param>
	private void SetSuccess(GameObject _successObj)
	{
        successObj = _successObj;
        successObj.SendMessage("SetEffect", SendMessageOptions.DontRequireReceiver);

        controller.SendMessage("SetSuccess", SendMessageOptions.DontRequireReceiver);
        Invoke("UIMoveEnd", 1.0f);
	}

    /// <summary>
    /// ui menu move end 
    /// </summary>
    private void UIMoveEnd()
    {
        dimWall.SetActive(false);
        if (ui01[curItemIndex] == successObj)
        {
            ui01[curItemIndex].SendMessage("SetSuccess", SendMessageOptions.DontRequireReceiver);
            iTween.MoveBy(ui02[curItemIndex], iTween.Hash("z", -0.5f));
        }
        else
        {
            ui02[curItemIndex].SendMessage("SetSuccess", SendMessageOptions.DontRequireReceiver);
            iTween.MoveBy(ui01[curItemIndex], iTween.Hash("z", -0.5f));
        }
    }

    private void StartGuideEffect()
    {
        for (int i = 0; i < guideEffect.Length; i++)
            guideEffect[i].SetActive(true);
    }

    private void StopGuideEffect()
    {
        for (int i = 0; i < guideEffect.Length; i++)
            guideEffect[i].SetActive(false);
    }
    
}
