/*
 * Study-time picker: the option the scroll view centers becomes the selection, and confirming
 * reports its array index and label text to callBackResult, then closes with the back sound.
 */
using UnityEngine;

public class ToastPopupStudyTime : PopupComponent
{
	public delegate void ToastPopupDele(int nSelect , string strLabel);
	public ToastPopupDele callBackResult;
	
	public UICenterOnChild uiCOC;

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
		if(objSelectobject != null)
		{
			for(int i=0; i<objSelectArray.Length; i++)
			{
				if(objSelectobject.Equals(objSelectArray[i]))
				{
					if( callBackResult!=null )
						callBackResult(i , objSelectobject.GetComponent<LabelObjectSetUp>().uiLabelObj.text );
					break;
				}
			}
		}
		ClosePopup();
	}

	// Use this for initialization
	void Start () {
		// After this registration, every centering updates the selection; before the first
		// centering nothing is selected and confirm just closes.
		uiCOC.onCenter = ChangeCenterObject;
	}

	public void ChangeCenterObject(GameObject obj)
	{
		objSelectobject = obj;
	}
}
