/*
 * Registers the popups placed as children of this object with the popup manager at scene start.
 * Awake picks one kind by typePopupBundleSetup and has the manager init that kind's bundle. For
 * Popup and PageModal it can also instantiate inputBlockCollider under parentGob and hand the copy
 * over switched off. Each child is registered under its GameObject name and then deactivated, so
 * the name serves as its key. Toast and PageModal also pass this object's parent as the UI root
 * and set bCheckOnce so a second call returns early.
 */
using UnityEngine;

public class PopupBundleSetup : MonoBehaviour
{
	public TypePopupBundleSetup typePopupBundleSetup;

	int popupCount;
	bool bCheckOnce;

	public GameObject inputBlockCollider;
	public GameObject parentGob;

	void Awake()
	{
		if (typePopupBundleSetup == TypePopupBundleSetup.Popup)
		{
			PritevioPlatform.GetPopupManager().InitPopupComponentBundle();
			PopupBundleInit ();
		}
		else
		if (typePopupBundleSetup == TypePopupBundleSetup.Toast)
		{
			PritevioPlatform.GetPopupManager().InitToastPopupComponentBundle();
			PopupBundleInitTypeToast ();
		}
		else 
		if (typePopupBundleSetup == TypePopupBundleSetup.PageModal)
		{
			PritevioPlatform.GetPopupManager().InitPageModalComponentBundle();
			PopupBundleInitTypePageModal ();
		}
	}

	void PopupBundleInit()
	{
		if(inputBlockCollider != null)
		{
			// parentGob must be set whenever inputBlockCollider is, since the copy is parented
			// under it.
			GameObject inputBlock = Instantiate(inputBlockCollider) as GameObject;
			inputBlock.transform.parent = parentGob.transform;
			inputBlock.transform.localScale = Vector3.one;
			
			PritevioPlatform.GetPopupManager ().SetPopupInputBlock (inputBlock);
			PritevioPlatform.GetPopupManager ().SetActivePopInputBlock (false);
		
		}

		// Children are deactivated, not removed, so the count and indices stay valid through the
		// loop.
		popupCount = this.transform.childCount;
		
		for (int i = 0; i < popupCount; i++) 
		{
			PopupComponent popupComponent = this.transform.GetChild (i).gameObject.GetComponent<PopupComponent>();
			string popupName = this.transform.GetChild (i).gameObject.name;
			
			PritevioPlatform.GetPopupManager().RegisterPopup (popupComponent, popupName);
			
			this.transform.GetChild (i).gameObject.SetActive (false);
		}
	}

	void PopupBundleInitTypeToast()
	{
		if (bCheckOnce)
			return;

		GameObject uiRoot = this.gameObject.transform.parent.gameObject;
		PritevioPlatform.GetPopupManager ().SetToastPopupUi (uiRoot);
		
		popupCount = this.transform.childCount;
		
		for (int i = 0; i < popupCount; i++) 
		{
			ToastPopupComponent popupComponent = this.transform.GetChild (i).gameObject.GetComponent<ToastPopupComponent>();
			string popupName = this.transform.GetChild (i).gameObject.name;
			
			PritevioPlatform.GetPopupManager().RegisterToastPopup (popupComponent, popupName);
			
			this.transform.GetChild (i).gameObject.SetActive (false);
		}
		bCheckOnce = true;
	}

	void PopupBundleInitTypePageModal()
	{
		if (bCheckOnce)
			return;

		if(inputBlockCollider != null)
		{
			GameObject inputBlock = Instantiate(inputBlockCollider) as GameObject;
			inputBlock.transform.parent = parentGob.transform;
			inputBlock.transform.localScale = new Vector3(1, 1, 1);
			
			PritevioPlatform.GetPopupManager ().SetInputBlock (inputBlock);
			PritevioPlatform.GetPopupManager ().SetActiveInputBlock (false);
		}

		// The UI root for page modals is this object's direct parent, so the bundle must sit right
		// under it.
		GameObject uiRoot = this.gameObject.transform.parent.gameObject;
		PritevioPlatform.GetPopupManager ().SetPageModalUI (uiRoot);
		
		
		popupCount = this.transform.childCount;
		
		for (int i = 0; i < popupCount; i++) 
		{
			PageModalComponent popupComponent = this.transform.GetChild (i).gameObject.GetComponent<PageModalComponent>();
			string popupName = this.transform.GetChild (i).gameObject.name;
			
			PritevioPlatform.GetPopupManager().RegisterPageModal (popupComponent, popupName);
			
			this.transform.GetChild (i).gameObject.SetActive (false);
		}
		bCheckOnce = true;
	}
}
