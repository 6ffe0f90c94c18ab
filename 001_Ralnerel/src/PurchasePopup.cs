/*
 * Close hides this object, PopupPlus shows a separate popupGob, and the purchase click does
 * nothing.
 */
using UnityEngine;

public class PurchasePopup : MonoBehaviour
{
	PlatformAudioClick audioClick;
	
	public GameObject popupGob;
	
	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}
	
	public void PopupPlus ()
	{
		popupGob.SetActive(true);
	}
	
	public void OnClickPurchase()
	{
		
	}
}
