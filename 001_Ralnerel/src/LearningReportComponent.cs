/*
 * Shows one step of a level report as a row, in song or phonics mode chosen by typeSong.
 * RefreshData fills the step number, title and report text from a ReportStepData. It then reads
 * one completion flag, index 3 for song and index 2 for phonics, to pick a colored or a neutral
 * look. The transform methods set bComplete, which OnClick checks before acting.
 */
using UnityEngine;

public class LearningReportComponent : MonoBehaviour {

	public bool typeSong;

	private bool bComplete;

	public UISprite bg;

	public UISprite cicleOut;
	public UISprite cicleMid;
	public UISprite cicleIn;

	public UILabel num;
	public UILabel stepTitle;
	public UILabel rpt_content;


	/// <summary>
	/// typeSong is read on every call, so changing it between calls switches which text field and
	/// which flag the row uses.
	/// </summary>
	public void RefreshData(ReportStepData data)
	{
		if(typeSong)
		{
			SetRptSong(data);
		}
		else
		{
			SetRptPhonics(data);
		}
	}

	private void SetRptSong(ReportStepData data)
	{
		bComplete = false;
		// The step label is the level, a dash and the step number; level "2" and step 5 give "2 -
		// 5".
		num.text = data.level+" - "+data.stepNum.ToString();
		stepTitle.text = data.stepTitle;
		rpt_content.text = data.rpt_song;
		// episdoeCompleteBundle must hold at least four entries, or this index throws.
		if(data.episdoeCompleteBundle[3])
		{
			TransformStateOnCompleteSong(data.level);
		}
		else
		{
			TransformStateNotCompleteSong();
		}
	}

	private void SetRptPhonics(ReportStepData data)
	{
		bComplete = false;
		num.text = data.level+" - "+data.stepNum.ToString();
		stepTitle.text = data.stepTitle;
		rpt_content.text = data.rpt_phonics;
		if(data.episdoeCompleteBundle[2])
		{
			TransformStateOnComplete(data.level);
		}
		else
		{
			TransformStateNotComplete();
		}
	}

	/// <summary>
	/// level must be a numeric string that is a valid index into OBBEVOColor.arrLevel, or int.Parse
	/// or the array index throws.
	/// </summary>
	private void TransformStateOnComplete(string level)
	{
		bComplete = true;
		bg.color = OBBEVOColor.arrLevel[int.Parse(level)];
		num.color = OBBEVOColor.white;
		stepTitle.color = OBBEVOColor.white;
		rpt_content.color = OBBEVOColor.white;
	}

	private void TransformStateNotComplete()
	{
		bComplete = false;
		bg.color = OBBEVOColor.white;
		num.color = OBBEVOColor.normalColor;
		stepTitle.color = OBBEVOColor.normalColor;
		rpt_content.color = OBBEVOColor.normalColor;
	}

	private void TransformStateOnCompleteSong(string level)
	{
		bComplete = true;
		num.color = OBBEVOColor.arrLevel[int.Parse(level)];
		stepTitle.color = OBBEVOColor.black;
		rpt_content.color = OBBEVOColor.white;

		Color circleInColor; //새로 들어오는 서클 컬러
		circleInColor = new Color();
		// Levels other than "1" to "4" keep new Color(), which is all zeros, so the inner circle
		// becomes fully transparent black.
		switch(level)
		{
		case "1":
			circleInColor= new Color(0.6745098f,0.84705883f,0.42745098f);//알2-LV1
			break;
		case "2":
			circleInColor= new Color(0.6745098f,0.88235295f,0.9529412f); //알2-LV2
			break;
		case "3":
			circleInColor= new Color(0.8666667f,0.7058824f,0.3137255f); // 알2-LV3
			break;
		case "4":
			circleInColor= new Color(0.78431374f,0.22352941f,0.22352941f);// 알2-LV4
			break;
		}
		cicleIn.color = circleInColor;
		
		cicleMid.color = OBBEVOColor.arrLevel[int.Parse(level)];
		cicleOut.color = OBBEVOColor.white;
	}
	
	private void TransformStateNotCompleteSong()
	{
		bComplete = false;
		num.color = OBBEVOColor.normalColor;
		stepTitle.color = OBBEVOColor.normalColor;
		rpt_content.color = OBBEVOColor.normalColor;
		
		cicleIn.color = OBBEVOColor.lightColor;
		cicleMid.color = OBBEVOColor.white;
		cicleOut.color = OBBEVOColor.normalColor;
	}

	/// <summary>
	/// Does nothing for an incomplete step; a complete one only writes a debug log.
	/// </summary>
	public void OnClick()
	{
		if(!bComplete)
		{
			return;
		}

		Debug.Log("ByeBye");
	}
}
