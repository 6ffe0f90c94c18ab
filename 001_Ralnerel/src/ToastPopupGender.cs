/*
 * Gender picker. CheckToggleBox checks the tapped option and clears all others.
 * SelectButtonComplete then reports the choice to callBackResult as "m" for the first array entry
 * or "f" for any other, with that option's label text, and closes.
 */
using UnityEngine;

public class ToastPopupGender : PopupComponent
{
	public delegate void ToastPopupDele(string strType , string strLabel);
	public ToastPopupDele callBackResult;
	
	private GameObject objSelectobject;

	public GameObject[] objSelectArray;
	
	public override void ShowPopup()
	{
		base.ShowPopup();
	}
	
	public override void ClosePopup()
	{
		base.ClosePopup();
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
	}

	public void SelectButtonComplete()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		// With nothing selected, the popup closes without calling back.
		if(objSelectobject != null)
		{
			for(int i=0; i<objSelectArray.Length; i++)
			{
				if(objSelectobject.Equals(objSelectArray[i]))
				{
					if( callBackResult!=null )
						callBackResult(i==0? "m" : "f" , objSelectobject.GetComponent<LabelObjectSetUp>().uiLabelObj.text );
					break;
				}
			}
		}
		// Calls base.ClosePopup directly, so confirming skips the back sound that this class's
		// ClosePopup plays.
		base.ClosePopup();
	}

	public void CheckToggleBox( GameObject obj )
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		for(int i=0; i<objSelectArray.Length; i++)
		{
			if(obj.Equals(objSelectArray[i]))
			{
				objSelectobject = obj;
				objSelectArray[i].GetComponent<CheckBoxController>().SelectCheck();
			}
			else
				objSelectArray[i].GetComponent<CheckBoxController>().DeselectCheck();
		}
	}

	// Use this for initialization
	void Start () {
	
	}
}
