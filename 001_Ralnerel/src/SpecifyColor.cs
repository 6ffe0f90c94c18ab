/*
 * Applies the colour chosen in pColor to a UISprite on this object, or to a UILabel when there is
 * no sprite; with neither, nothing changes.
 */
using UnityEngine;

public class SpecifyColor : MonoBehaviour {
	
	public OBBEVOColor.PlatformColor pColor;
	
	void Start () {
		
	}
	
	public void ChangeColor()
	{
		if(this.GetComponent<UISprite>() != null)
		{
			this.GetComponent<UISprite>().color = OBBEVOColor.ChangeColor(pColor);
		}
		else if(this.GetComponent<UILabel>() != null)
		{
			this.GetComponent<UILabel>().color = OBBEVOColor.ChangeColor(pColor);
		}
	}
	
	public void ChangeColor(OBBEVOColor.PlatformColor _pColor)
	{
		pColor = _pColor;
		ChangeColor();
	}
}
