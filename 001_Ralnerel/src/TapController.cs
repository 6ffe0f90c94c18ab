/*
 * Keeps one selected tab among its TapComponents, numbering them by array position and clamping
 * any requested index to the valid range.
 */
using UnityEngine;

public class TapController : MonoBehaviour {

	public TapComponent[] tapButtonArray;

	private int nSelectTap = 0;
	private int nOldSelectTap = 0;

	void Awake () {
		for(int i = 0 ; i<tapButtonArray.Length;i++)
		{
			tapButtonArray[i].SetTapIndex(i);
		}

		SetTapButton(nSelectTap);

	}
	//탭 버튼 세팅 (인덱스)
	public void SetTapButton(int nIndex)
	{
		nOldSelectTap = nSelectTap;
		
		// Clamping example: with three tabs, -1 selects 0 and 5 selects 2; every button is then
		// updated.
		if(nIndex <= 0)
		{
			nSelectTap = 0;
		}else if(nIndex >= tapButtonArray.Length)
		{
			nSelectTap = tapButtonArray.Length - 1;
		}else
		{
			nSelectTap = nIndex;
		}
		
		for(int i = 0 ; i<tapButtonArray.Length;i++)
		{
			if(nSelectTap == i)
			{
				tapButtonArray[i].SetActiveButton(true);
			}else
			{
				tapButtonArray[i].SetActiveButton(false);
			}
		}
	}
	//탭 버튼 리셋 (페이지 들어오는거 맨 뒤에처리.).
	public void ResetTap()
	{
		// Both indices return to 0 before reapplying, so tab 0 is shown.
		nSelectTap = 0;
		nOldSelectTap = 0;
		
		SetTapButton(nSelectTap);
	}
	//다른 씬에서 다시 들어왔을 때.
	public void RefreshTap()
	{
		SetTapButton(nSelectTap);
	}
	//강제 탭버튼 이동.
	public void SelectTapButton(int nIndex){
	
		// Unlike SetTapButton, this updates only the previous and new tabs, and does nothing when
		// the request equals the current tab.
		if(nSelectTap != nIndex)
		{
			nOldSelectTap = nSelectTap;
			
			if(nIndex <= 0)
			{
				nSelectTap = 0;
			}else if(nIndex >= tapButtonArray.Length)
			{
				nSelectTap = tapButtonArray.Length - 1;
			}else
			{
				nSelectTap = nIndex;
			}
			
			tapButtonArray[nSelectTap].SetActiveButton(true);
			tapButtonArray[nOldSelectTap].SetActiveButton(false);
		}
	}
	void Start () {
	
	}
}
