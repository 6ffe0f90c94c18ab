/*
 * Holds the point icon and the heart labels. RefreshView looks up the heart page modal through the
 * popup manager as a PageModalShop1 and checks whether it is active.
 */
using UnityEngine;

public class PointController : MonoBehaviour
{
	//POINT 아이콘
	public GameObject newIcon;
	public UILabel labelMyHeart;
	public UILabel labelGiftHeart;

	private void Awake()
	{
	}
	private void OnDestroy()
	{
	}

	public void RefreshView()
	{	
		PageModalShop1 popup = PritevioPlatform.GetPopupManager ().PickIndexKeyPageModal ("Pagemodal_Heart") as PageModalShop1;

		if (popup.gameObject.activeSelf) {
		}
	}

	// Use this for initialization
	void Start ()
	{

	}
	
}
