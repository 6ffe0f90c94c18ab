/*
 * Fills an NGUI wrap list of StepView cells with the steps of one tab and drives its scroll, edit
 * and effect modes. ResetView fetches the tab's list, sizes the wrap's index range and active
 * children to the data, and binds each active child. It then repositions after a short wait and
 * starts the CategoryAction scroll and card loops. RefreshView redraws the bound cells, or
 * rebuilds when the data count has changed. The action methods forward to every child StepView.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelView : MonoBehaviour {
	
	private List<StepCellData> cellDataList;
	public UIScrollView scrollView;
	public UIWrapContent wrap;
	public GameObject buttonEdit;
	public GameObject objBlankData;
	public bool isEdit = false;
	public bool bDisableEdit = false;
	
	public CategoryAction scrollActionObj;
	
	public int nTapIndex { 	// 0 - all , 1 - level_1, 2 - level_2, 3 - level_3, 4 - level_4, 5 - my ep
		get;
		set;
	}
	
	public int nLevel{	// 1 , 2, 3, 4
		get;
		set;
	}
	
	
	public int nDefaultScrollViewItemCount = 4;	// Panel에 들어가는 항목 개수 중앙 Item을 기준으로 시작 & 끝 indexcount = Defaut * 2 + 1
	public int nDataCount = 1;					// 데이터 개수
	public int nWrapChildrenCount = 7;		// 실제 적용되는 wrap의 cell개수
	public bool bEnableEdit = true;
	
	
	public void ShowView()
	{
		scrollView.gameObject.SetActive (true);
		if (buttonEdit != null) {
			buttonEdit.SetActive (true);
		}
	}
	
	public void HideView()
	{
		scrollView.gameObject.SetActive (false);
		if (buttonEdit != null) {
			buttonEdit.SetActive (false);
		}
	}
	
	public void ResetView()
	{	
		
		// The returned list is the controller's own instance, refilled in place by RefreshData, so
		// RefreshView can later compare its Count with nDataCount. It must not be null, which
		// needs at least one sequence in the table.
		cellDataList = PritevioPlatform.GetTableData ().GetContentsDataController ().GetStepCellDataListIndex (nTapIndex);
		
		ShowView ();
		
		if (cellDataList.Count <= 0) {
			
			nDataCount = 0;
			// Edit mode is turned off when there is nothing to edit.
			isEdit = false;

			if (objBlankData != null) {
				objBlankData.SetActive (true);
			}
			
		} else {
			nDataCount = cellDataList.Count;
			if (objBlankData != null) {
				objBlankData.SetActive (false);
			}
		}
		
		
		if (buttonEdit != null)	{
			buttonEdit.GetComponent<MainLevelSelectButton>().SetActiveButton( isEdit );
		}
		
		
		
		
		scrollView.enabled = true;
		
		wrap.onInitializeItem = this.OnInitializeItem;
		
		// This is the number of whole items that fit the panel; for example, width 800 over
		// itemSize 200 gives 4.
		nDefaultScrollViewItemCount = Mathf.FloorToInt ((scrollView.GetComponent<UIPanel>().width / wrap.itemSize));
		nWrapChildrenCount = nDefaultScrollViewItemCount;
		
		wrap.minIndex = 0;
		
		// With 4 visible items and 2 steps, maxIndex becomes 3 and only 2 children are active; the
		// expression reduces to nDataCount.
		if (nDataCount <= nDefaultScrollViewItemCount) { //그려야할 리스트가 4개보다 작거나 같으면 다 true false로 보여주고 리포지션
			wrap.maxIndex = nDefaultScrollViewItemCount - 1;
			nWrapChildrenCount = nDefaultScrollViewItemCount - (nDefaultScrollViewItemCount - nDataCount);
		} else if (nDataCount >= wrap.transform.childCount) {
			wrap.maxIndex = nDataCount - 1;
			nWrapChildrenCount = wrap.transform.childCount;
		} else {
			
			wrap.maxIndex = nDataCount - 1;
			nWrapChildrenCount = nDataCount;
		}
		
		for (int i = 0; i < wrap.transform.childCount; i++) {
			GameObject obj = wrap.transform.GetChild (i).gameObject;
			if (i < nWrapChildrenCount) {
				obj.gameObject.SetActive (true);
				
				obj.GetComponent<StepView> ().ResetView (cellDataList [i].step_id);
				
				obj.GetComponent<StepView> ().DeleteMode (isEdit);
			} else {
				obj.gameObject.SetActive (false);
			}
		}
		
		
		
		StartCoroutine ("RepoisitionCoroutine");
		
		// 데이터가 중앙균형 맞출 만큼 충분하지 않음
		if (nDataCount <= nDefaultScrollViewItemCount) {
			scrollView.enabled = false;
		}
		
		
		if (scrollActionObj != null) {
			scrollActionObj.StartScrollAnimation();
			scrollActionObj.StartAnimationCard(true);
		}
		
		
	}
	
	IEnumerator RepoisitionCoroutine()
	{
		yield return new WaitForSeconds( 0.01f );
		wrap.SortAlphabetically ();
		ResetPositionScrollView ();
	}
	
	
	
	public void RefreshView()
	{
		if (isEdit) {
			ResetView ();
		}


		else if( cellDataList.Count != nDataCount )
		{
			ResetView();
		}
		else
		{
			for (int i = 0; i < wrap.transform.childCount; i++) {
				GameObject obj = wrap.transform.GetChild (i).gameObject;
				if (obj.activeInHierarchy) {
					obj.GetComponent<StepView> ().RefreshView ();
				}
			}
		}
		
	}
	
	public void ResetPositionScrollView ()
	{	
		
		scrollView.GetComponent<UIScrollView> ().ResetPosition ();
	}
	
	
	/// <summary>
	/// realIndex maps straight to the list, and indices at or past its end leave the cell
	/// unchanged.
	/// </summary>
	private void OnInitializeItem (GameObject go, int wrapIndex, int realIndex)
	{
		int listIndex = realIndex;
		if (listIndex < cellDataList.Count) {
			go.GetComponent<StepView> ().ResetView (cellDataList [listIndex].step_id);
			
			go.GetComponent<StepView> ().DeleteMode (isEdit);
			
		}
	}

	public void DeleteMode(bool bEdit)
	{
		isEdit = bEdit;
		
		// Without an edit button, the mode flag changes but no cells are updated.
		if (buttonEdit != null) {
			buttonEdit.GetComponent<MainLevelSelectButton>().SetActiveButton( bEdit );
			
			for (int i = 0; i < wrap.transform.childCount; i++) {
				if(scrollView.gameObject.activeSelf ){
					
					GameObject obj = wrap.transform.GetChild (i).gameObject;
					if (obj.activeSelf) {
						obj.GetComponent<StepView> ().DeleteMode (bEdit);
					}
				}
			}
		}
	}
	
	
	#region ActionReady
	//20150227 티저 연출
	public void ShowActionReady()
	{
		for (int i = 0; i < wrap.transform.childCount; i++) {
			GameObject obj = wrap.transform.GetChild (i).gameObject;
			obj.GetComponent<StepView>().ShowActionReady();
		}
	}
	
	public void ShowAction()
	{
		StartCoroutine("ShowActionCoroutine");
	}
	
	/// <summary>
	/// With 7 children the last cell starts at 0.7 seconds, and the flow advance and broadcast
	/// follow at 2.3 seconds.
	/// </summary>
	IEnumerator ShowActionCoroutine()
	{
		yield return new WaitForSeconds( 0.1f );
		for (int i = 0; i < wrap.transform.childCount; i++) {
			GameObject obj = wrap.transform.GetChild (i).gameObject;
			obj.GetComponent<StepView>().ShowAction();
			yield return new WaitForSeconds( 0.1f );
		}
		
		yield return new WaitForSeconds(1.5f);
		PritevioPlatform.GetFlowController().NextFlow(FlowName.app_push_agree);
		Messenger.Broadcast ("ON_MainScene_Openning_End");
	}
	
	#endregion ActionReady
	
	#region Recommend Action
	public void DragAction(string stepID , bool isRecommend,float delay = 0.0f)
	{
		// An unknown step id falls back to index 0.
		int nIndex = 0;
		for (int i = 0; i < cellDataList.Count; i++) {
			if (cellDataList[i].step_id.Equals( stepID )) {
				nIndex = i;
				break;
			}
		}
		
		// With itemSize 200, width 800 and index 3, this gives -600 - 400 + 100 = -900.
		float posx = -(float)(wrap.itemSize * nIndex) - (scrollView.GetComponent<UIPanel>().width * 0.5f) + wrap.itemSize * 0.5f;

		// Tweens at 5000 units per second and updates the clip offset each frame as CategoryAction
		// does, then calls DragActionComplete.
		iTween.MoveTo(scrollView.gameObject, 
		              iTween.Hash(
			"x",posx,
			"speed",5000.0f,
			"delay",delay,
			"easetype",iTween.EaseType.easeOutCubic,
			"islocal",true,
			"onupdate","SetScrollViewOffset","onupdatetarget",gameObject,
			"oncomplete","DragActionComplete","oncompletetarget",gameObject
		)
		              );
		
		
	}
	
	private void DragActionComplete()
	{
		// The recommend broadcast is skipped only when mainBroadcast is exactly "None".
		if (SystemGlobal.mainBroadcast != "None" ) {
			Messenger.Broadcast ("ON_MainScene_Recommend");
		}
	}
	
	void SetScrollViewOffset()
	{
		scrollView.GetComponent<UIPanel> ().clipOffset = new Vector2 (-scrollView.transform.localPosition.x - scrollView.GetComponent<UIPanel>().baseClipRegion.x, 0.0f);
	}
	

	#endregion
	
	#region complete
	public void StepCompleteAction()
	{
		// Loops over every child, whether active or not.
		for (int i = 0; i < wrap.transform.childCount; i++) {
			GameObject obj = wrap.transform.GetChild (i).gameObject;
			obj.GetComponent<StepView>().StepCompleteAction();
		}
	}
	
	public void StepRecommendAction()
	{
		for (int i = 0; i < wrap.transform.childCount; i++) {
			GameObject obj = wrap.transform.GetChild (i).gameObject;

			obj.GetComponent<StepView>().StrongAction();		

		}
	}
	
	public void StopStrongAction()
	{
		for (int i = 0; i < wrap.transform.childCount; i++) {
			GameObject obj = wrap.transform.GetChild (i).gameObject;
			
			obj.GetComponent<StepView>().StopStrongAction();

		}
	}
	#endregion

	void Start()
	{
	}
}
