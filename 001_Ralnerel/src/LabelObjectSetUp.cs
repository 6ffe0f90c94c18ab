/*
 * Switches one label between a default size with the normal colour and a changed size with the
 * point colour. Both sizes default to 50.
 */
using UnityEngine;

public class LabelObjectSetUp : MonoBehaviour {

	public UILabel uiLabelObj;
	public int nDefaultFontSize = 50;
	public int nChangeFontSize = 50;

	void Start()
	{
	}

	public void ResetLabelObject()
	{
		this.uiLabelObj.fontSize = nDefaultFontSize;
		this.uiLabelObj.color = OBBEVOColor.normalColor;
	}
	public void ChangeLabelObject()
	{
		this.uiLabelObj.fontSize = nChangeFontSize;
		this.uiLabelObj.color = OBBEVOColor.pointColor;
	}
}
