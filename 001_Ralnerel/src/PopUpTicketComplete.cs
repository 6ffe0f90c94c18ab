/*
 * Ticket purchase completion popup that writes the item name and price into its labels' [p0]
 * placeholders when shown; its buttons and its hide do nothing.
 */
using UnityEngine;
using TapjoyUnity;

public class PopUpTicketComplete : PopupComponent
{ 
    public UILabel labelItemName;
    
    public UILabel labelItemPrice;

	public string strItemName = "All Level 1개월 이용권";
    
    public string strItemPrice = "All Level 이용권 USD 14.99";


    public override void ShowPopup()
    {
        base.ShowPopup();
		// These assignments overwrite any values set in the inspector before each substitution.
		strItemName = "All Level 1개월 이용권";
		strItemPrice = "All Level 이용권 USD 14.99";

	    string temp = labelItemName.text.Replace("[p0]", strItemName);
	    labelItemName.text = temp;

	    string tempPrice = labelItemPrice.text.Replace("[p0]", strItemPrice);
	    labelItemPrice.text = tempPrice;

    }

    public override void HidePopup()
    {
    }

    public override void ClosePopup()
    {
		base.ClosePopup ();
    }


    public void SelectAnotherTicketButton()
    {
    }
    
    public void SelectAllLevelTicketButton()
    {
    }

    void Start()
    {	
    }
}
