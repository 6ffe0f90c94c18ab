using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one step's sequence data together with its level, display number and image key. step_id,
/// step_title and episodeData_Array are read through from the sequence data or step table on every
/// access, so ssdata must be set first.
/// </summary>
public class StepCellData
{
	public StepCellData ()
	{
	
	}
	
	private SequenceStepData _SsData;
	public SequenceStepData ssdata {
		get { return this._SsData; }
		set { this._SsData = value; }
	}
	public string step_id {
		get{
			return ssdata.id;
		}
	}
	
	
	private string _StepLevel;
	public string step_Level {
		get{ return this._StepLevel; }
		set { this._StepLevel = value; }
	}
	
	private string _StepNum;
	public string step_Num {
		get{ return this._StepNum; }
		set { this._StepNum = value; }
	}
	
	
	public string step_title {
		get {
			// Looks up the step table on each access; nothing is cached.
			return PritevioPlatform.GetTableData().GetStepDataController().GetStepData (step_id).step_title;
		}
	}

	private string _StepImgURL;
	public string step_ImgURL {
		get { return this._StepImgURL; }
		set { this._StepImgURL = value; }
	}
	
	
	public SequenceEpisodeData[] episodeData_Array {
		get {
			return ssdata.GetSequenceEpisodeDataBundle();
		}
	}
	
	
	
	
	
	
	private List<bool> _ProgressArray;
	public List<bool> progress_Array {
		get { return this._ProgressArray; }
		set { this._ProgressArray = value; }
	}

}
