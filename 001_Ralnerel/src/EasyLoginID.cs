/*
 * Displays one stored login id as a selectable row. ResetView stores the id and redraws, and every
 * redraw restores the unselected colours. SelectCheck and DeSelectCheck repaint each colour
 * component with the selected or the normal colour pair.
 */
using UnityEngine;

public class EasyLoginID : RalnerelBaseView
{
	[SerializeField] private UILabel labelLoginID;
	[SerializeField] private RalnerelColorComponent[] colorArray;

	private string strLoginID = string.Empty;

	//////////////////////////////////////////////////////////////////////////

	public override void RefreshView()
	{
		labelLoginID.text = strLoginID;
		DeSelectCheck();
	}

	public void ResetView(string strID)
	{
		strLoginID = strID;
		RefreshView();
	}

	public void SelectCheck()
	{
		for (int i = 0; i < colorArray.Length; ++i)
		{
			colorArray[i].ChangeColor(DLAColor.PlatformColor.darkGray4, OBBEVOColor.PlatformColor.easyLogin);
		}
	}

	public void DeSelectCheck()
	{
		for (int i = 0; i < colorArray.Length; ++i)
		{
			colorArray[i].ChangeColor(DLAColor.PlatformColor.lightGray2, OBBEVOColor.PlatformColor.normal);
		}
	}

	public string GetLoginID()
	{
		return strLoginID;
	}
}
