/*
 * Shows a step's objective page, followed by one page per episode, in a centring scroll view with
 * one indicator per page. ResetView logs the screen and rewinds the scroll, then rebuilds the
 * indicator and page lists sorted by name. It fills the pages through RefreshView and, at end of
 * frame, repositions the grids and highlights the first page. Centring, whether by drag or by the
 * arrow buttons, calls ChangeIndicator, which keeps scrollIndex and the title label in step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupLearningObjective : PopupComponent
{
	public UILabel labelObjective;
	public UIScrollView uiSV;
	public UICenterOnChild uiCOC;
	public UIGrid gridIndicator;
    public UIGrid gridCenter;

	public List<GameObject> listIndicator = new List<GameObject>();
	public List<GameObject> listCenterObj = new List<GameObject>();

	private int scrollIndex;
	private string stepID = string.Empty;
	private StepCellData stepCellData;

	private void OnDisable ()
	{
		TextureConverter.UnloadUnusedAssets();
	}

	public override void ShowPopup ()
	{
		TapjoyLog.PageView("Popup/Step Objective");
		base.ShowPopup();
		ObbevoSoundPlayer.PlaySoundEff("06_event_popup");
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
		
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
	}

	public void ResetView(string step_ID)
	{	
		// Tabs 0 to 5 each log their own screen name, and any other tab logs nothing.
		switch(Linker.main.GetSelectTap())
		{
		 case 0: GASendLog.SendScreen("home_all_step_obj", "", step_ID, "","","","","",false);
				 break;
		 case 1: GASendLog.SendScreen("home_level1_step_obj", "", step_ID, "","","","","",false);
				 break;
		 case 2: GASendLog.SendScreen("home_level2_step_obj", "", step_ID, "","","","","",false);
				 break;			 
		 case 3: GASendLog.SendScreen("home_level3_step_obj", "", step_ID, "","","","","",false);
				 break;				 
		 case 4: GASendLog.SendScreen("home_level4_step_obj", "", step_ID, "","","","","",false);
				 break;				 
		 case 5: GASendLog.SendScreen("home_myep_step_obj", "", step_ID, "","","","","",false);
				 break;				 
		}
		scrollIndex = 0;

		this.stepID = step_ID;

		iTween.Stop(uiSV.gameObject);
		uiSV.transform.position = Vector3.zero;
		uiSV.GetComponent<UIPanel>().clipOffset = Vector2.zero;

		uiCOC.transform.position = Vector3.zero;
		uiCOC.onCenter = ChangeIndicator;

		listIndicator.Clear();
		listCenterObj.Clear();

		for(int i = 0; i < gridIndicator.transform.childCount; i ++)
		{
			listIndicator.Add(gridIndicator.transform.GetChild(i).gameObject);
		}

		// Sorting by name makes child order irrelevant, so the reversed collection below ends in
		// the same order. Names compare as strings, so "10" sorts before "2".
		listIndicator.Sort(compare);

        for (int i = gridCenter.transform.childCount - 1; i >= 0; i--)
		{
            listCenterObj.Add(gridCenter.transform.GetChild(i).gameObject);
		}

		listCenterObj.Sort(compare);

		// The coroutine waits for end of frame, so RefreshView below has already set stepCellData
		// by the time ChangeIndicator reads it.
		StartCoroutine("ResetCoroutine");

		RefreshView ();
	}

	private IEnumerator ResetCoroutine()
	{
		yield return new WaitForEndOfFrame();
		uiSV.ResetPosition();
		gridIndicator.Reposition();
		gridCenter.Reposition();
		ChangeIndicator(listCenterObj[0]);
	}

	public void RefreshView()
	{
		stepCellData = PritevioPlatform.GetTableData().GetContentsDataController().GetStepCellData(stepID);
		// Pages 0 and 1 both show the first episode, with page 0 getting the true flag. Page i ≥ 1
		// shows episode i − 1, so the step needs at least Count − 1 episodes.
		listCenterObj[0].GetComponent<EpisodeObjective>().ResetView(stepCellData.episodeData_Array[0].episode_id, true);

		for(int i = 1; i < listCenterObj.Count; i ++)
		{
			listCenterObj[i].GetComponent<EpisodeObjective>().ResetView(stepCellData.episodeData_Array[i - 1].episode_id, false);
		}
	}

	public int compare(GameObject x, GameObject y)
	{
		return x.name.CompareTo(y.name);
	}
	
	public void ChangeIndicator(GameObject obj)
	{
		for (int i = 0; i < listCenterObj.Count; i ++) 
		{
			// listIndicator and listCenterObj are parallel lists, and each indicator's first child
			// is its highlight.
			if(obj.Equals(listCenterObj[i]))
			{
				listIndicator[i].transform.GetChild(0).gameObject.SetActive(true);
				scrollIndex = i;
			}
			else
			{
				listIndicator[i].transform.GetChild(0).gameObject.SetActive(false);
			}
		}

		if(scrollIndex == 0)
		{
			labelObjective.text = PritevioPlatform.GetLocalizeManager().ReturnId("objective");
		}
		else
		{
			labelObjective.text = stepCellData.step_Num + " " + stepCellData.step_title;
		}
	}
	
	public void LeftArrowButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("32_step_open");

		if(scrollIndex > 0)
			uiCOC.CenterOn(listCenterObj[scrollIndex - 1].transform);
	}

	public void RightArrowButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("32_step_open");

		// The bound uses the indicator count, which equals the page count only when both grids
		// have the same number of children.
		if(scrollIndex < listIndicator.Count -1)
			uiCOC.CenterOn(listCenterObj[scrollIndex + 1].transform);
	}

	public void InputClickEp(GameObject obj)
	{
		ObbevoSoundPlayer.PlaySoundEff("26_EP_activated");
		Linker.main.RunEpisodeObjective(obj);
	}

	public void InputClickAllEp(GameObject obj)
	{
		Linker.main.RunAllEpisodes(obj.GetComponent<EpisodeObjective>().stepCellData.step_id);
	}
	
	private void Start ()
	{
		
	}

}
