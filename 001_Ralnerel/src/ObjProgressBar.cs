/*
 * Switches a purchase and download popup between layouts by toggling its purchase bar, progress
 * panel, download and close buttons and loading bar. ClickPurchaseButton hides the purchase bar,
 * shows the download and close buttons, and broadcasts OnPurchase. Controller_EpisodeMap listens
 * for that message to refresh its top button label.
 */
using UnityEngine;

public class ObjProgressBar : MonoBehaviour 
{
	public GameObject objPurchaseBar;
	public GameObject objProgressBar;
	public GameObject objDownloadButton;
	public GameObject objCloseButton;
	
	public UIProgressBar barLoading;
	public UILabel labelPercent;
	
	public void PopUpClose()
	{
		objPurchaseBar.SetActive(false);
		objProgressBar.SetActive(false);
		objDownloadButton.SetActive(true);
		objCloseButton.SetActive(true);
		barLoading.gameObject.SetActive(false);
	}
	
	public void OpenPurchase()
	{
		objProgressBar.SetActive(true);
		objPurchaseBar.SetActive(true);
		objDownloadButton.SetActive(false);
		objCloseButton.SetActive(false);
		barLoading.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Unlike the other layouts, this one leaves the loading bar's visibility as it was.
	/// </summary>
	public void OpenDownload()
	{
		objProgressBar.SetActive(true);
		objDownloadButton.SetActive(false);
		objCloseButton.SetActive(true);
		objPurchaseBar.SetActive(false);
	}
	
	public void ClickPurchaseButton()
	{
		objPurchaseBar.SetActive(false);
		objProgressBar.SetActive(true);
		objDownloadButton.SetActive(true);
		objCloseButton.SetActive(true);
		barLoading.gameObject.SetActive(false);
		
		Messenger.Broadcast("OnPurchase");
	}
	
	public void ClickPurchaseClose()
	{
		objPurchaseBar.SetActive(false);
		objProgressBar.SetActive(false);
	}
	
	public void ClickClose()
	{
		objPurchaseBar.SetActive(false);
		objProgressBar.SetActive(false);
		objDownloadButton.SetActive(true);
		objCloseButton.SetActive(true);
		barLoading.gameObject.SetActive(false);
	}
	
	public void ClickOpen()
	{
		objProgressBar.SetActive(true);
		objDownloadButton.SetActive(true);
		objCloseButton.SetActive(true);
		barLoading.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The only layout that shows the loading bar; the download button is hidden while the bar is
	/// up.
	/// </summary>
	public void ClickDownload()
	{
		objProgressBar.SetActive(true);
		objDownloadButton.SetActive(false);
		objCloseButton.SetActive(true);
		barLoading.gameObject.SetActive(true);
	}
}
