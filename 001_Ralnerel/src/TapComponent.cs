/*
 * One tab button with active and inactive visuals. It swaps them instantly, or slides the active
 * visual between the inactive spot and its own position. It shows lock icons when the shop product
 * at its index is not service-enabled.
 */
using UnityEngine;

public class TapComponent : MonoBehaviour {

	public int nTapIndex;

	public GameObject activeButton;

	public GameObject inActiveButton;

	public bool isService;

	public GameObject[] spriteLockIconArray;
	
	void Awake () {
			// Uses the inspector index; TapController later reassigns it by array position.
			SetTapIndex(nTapIndex);
	}
	
	public void SetTapIndex(int nIndex)
	{
		nTapIndex = nIndex;

		ShopProductData[] series_array = PritevioPlatform.GetTableData().GetShopDataController().GetShopProductDataList();

		// Lock icons are touched only when both the product list and the icon array are non-empty.
		if(series_array.Length > 0 && spriteLockIconArray.Length > 0){
			for(int i = 0 ; i < spriteLockIconArray.Length ; i++){
				//서비스이용 가능하면 false;
				spriteLockIconArray[i].SetActive(!series_array[nTapIndex].isServiceEnable);
			}
		}
	}

	public void SetActiveButton(bool pBbuttonActive)
	{
		if(pBbuttonActive)
		{
			activeButton.SetActive(true);
			inActiveButton.SetActive(false);
		}else
		{
			activeButton.SetActive(false);
			inActiveButton.SetActive(true);
		}
	}


	public void ActiveAction()
	{
		if(activeButton.activeSelf == false)
		{
			activeButton.SetActive(true);
			inActiveButton.SetActive(false);
			activeButton.transform.position = inActiveButton.transform.position;
			iTween.MoveTo(activeButton, iTween.Hash(
				"position", transform.position,
				"time",0.1f,
				"easetype",iTween.EaseType.easeInQuad
				));
		}
	}

	public void DeactiveAction()
	{
		if(activeButton.activeSelf == true)
		{
			// Slides back to the inactive spot. HideComplete, called by name on this object when
			// the tween ends, then swaps the visuals.
			iTween.MoveTo(activeButton, iTween.Hash(
				"position", inActiveButton.transform.position,
				"time",0.1f,
				"easetype",iTween.EaseType.easeInQuad,
				"oncomplete","HideComplete",
				"oncompletetarget",this.gameObject
				));
		}
	}

	private void HideComplete()
	{
		activeButton.SetActive(false);
		inActiveButton.SetActive(true);
	}
	
	void Start () {
	
	}
}
