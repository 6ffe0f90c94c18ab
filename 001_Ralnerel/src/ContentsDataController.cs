/*
 * Builds six step lists from the sequence table: index 0 holds every step, 1 to 4 hold the steps
 * of that level, and 5 holds steps recorded as downloaded. RefreshData refills the same list
 * objects in place, and the getters call it lazily when a list is still null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContentsDataController  {
	
	public List<StepCellData>[] stepCellDataArray = new List<StepCellData>[6];
	private int allDownloadedCount;
	
	public void RefreshData()
	{
		SequenceData[] sdata = PritevioPlatform.GetTableData().GetSequenceDataController().GetSequenceDataBundle();
		// With no sequences the lists stay as they were, possibly null.
		if (sdata.Length <= 0) {
			return;
		}
		// 초기화
		for( int i = 0; i < stepCellDataArray.Length; i++)
		{
			if (stepCellDataArray [i] == null)
				stepCellDataArray [i] = new List<StepCellData> ();
			stepCellDataArray [i].Clear ();
		}
		allDownloadedCount = 0;
		
		for (int i = 0; i < sdata.Length; i++) { //레벨만큼
			SequenceData data = sdata [i];
			
			// level_id picks the list directly, so a value outside 0 to 5 throws
			// IndexOutOfRangeException.
			int nLevel = int.Parse (data.level_id);
			bool isLevelPublic = PritevioPlatform.PermissionManager.PermissionController.IsLevelPermission (nLevel);
	
			for (int k = 0; k < data.GetStepDataBundle().Length; k++){
				SequenceStepData ssdata = data.GetStepDataBundle() [k];
				StepCellData cellData = SetCellData (k, ssdata, nLevel);
				
				stepCellDataArray [0].Add (cellData);
				stepCellDataArray [nLevel].Add (cellData);
				bool b = PritevioPlatform.GetContentResourceController().GetDownLoadDataPlayerPrefs(cellData.step_id);
				if(true == b ){
					
					
					allDownloadedCount++;
					
					
					stepCellDataArray [5].Add (cellData);
				}
			}
		}

		TapjoyLog.SetContentDownloadedCount(allDownloadedCount);
	}
	
	private StepCellData SetCellData ( int nIndex, SequenceStepData ssdata, int nLevel )
	{
		StepCellData cellData = new StepCellData ();
		
		cellData.ssdata = ssdata;
		cellData.step_Level = nLevel.ToString();
		// Level 2 at step index 0 gives step_Num "2-1".
		cellData.step_Num = cellData.step_Level + "-" + (nIndex + 1);
		cellData.step_ImgURL = ssdata.id;
		
		return cellData;
	}
	
	//########################################
	
	
	public List<StepCellData> GetStepCellDataListIndex( int nTapIndex )
	{
		// Out-of-range tabs are clamped: -3 becomes 0 and 9 becomes 5.
		if (nTapIndex < 0) {
			nTapIndex = 0;
		} else if (nTapIndex >= stepCellDataArray.Length) {
			nTapIndex = stepCellDataArray.Length - 1;
		}
		
		if (stepCellDataArray [nTapIndex] == null) {
			RefreshData();
		}
		
		return stepCellDataArray [nTapIndex];
	}
	
	
	//17. match to step id
	public StepCellData GetStepCellData ( string stepId )
	{

		if (stepCellDataArray [0] == null) {
			RefreshData();
		}
		
			List<StepCellData> seqDatasNew = stepCellDataArray [0];
			// Searches the all-steps list in order; the first match wins, and null comes back when
			// nothing matches.
			for (int p = 0; p < seqDatasNew.Count; p++) {
				if (seqDatasNew [p].step_id == stepId) {
					return seqDatasNew [p];
				}
			}

		return null;
	}
	

}
