/*
 * Fills one shop item view from a ShopProductData: grade and mini title, optional sale rate and
 * language labels, a coming-soon or owned marker, and either a sale price pair or a single price.
 */
using UnityEngine;
using Ralnerel.Billing;

public class ShopItem : MonoBehaviour {

	private ShopProductData ItemData;
	
	public UILabel labelGrade;
	public UILabel labelMiniTitle;
	public UILabel labelSaleRate;
	public UILabel labelLangPack;
	public GameObject SpriteUsing;
	public GameObject SpriteCommingSoon;

	public GameObject SaleSprite;
	public GameObject OriginSprite;
	public UILabel labelOriPrice;
	public UILabel labelSalePrice;
	public UILabel labelBeforePrice;

	public GameObject objPointBox;
	public UILabel labelHeartPoint;
	

	public UIGrid grid;
	public int nSaleType = 0;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void SetProductData(ShopProductData spd)
	{
		ItemData = spd;
		labelGrade.text = ItemData.gradeText;
		labelMiniTitle.text = ItemData.miniTitle;
		
		if(labelSaleRate != null)
		{
			// Appends the localized word for Sale to the sale text, so "30%" becomes "30%", a
			// space, then that word.
			string saleText = ItemData.saleText + " " + PritevioPlatform.GetLocalizeManager().ReturnId("Sale");
			labelSaleRate.text = saleText;
		}
		if(labelLangPack != null)
			labelLangPack.text = ItemData.lang;
		// The owned marker shows only for service-enabled products found in the buy history;
		// disabled products show coming soon instead.
		if( ItemData.isServiceEnable )
		{
		      SpriteCommingSoon.SetActive(false);
		      SpriteUsing.SetActive( PritevioPlatform.BuyManager.BuyHistoryController.IsHaveProduct( spd.productId ) );
		}
		else
		{
			SpriteCommingSoon.SetActive(true);
			SpriteUsing.SetActive(false);
		}

		SaleSprite.SetActive( ItemData.isSale );
		OriginSprite.SetActive( !ItemData.isSale );

		if ( ItemData.isSale )
		{
			labelSalePrice.text = ItemData.salePriceText;
			// The regular price is wrapped in [s] tags so the label draws it struck through next
			// to the sale price.
			labelBeforePrice.text = "[s]" + ItemData.priceText + "[/s]";
		}
		else
		{
			labelOriPrice.text = ItemData.salePriceText;
		}

		if(labelHeartPoint != null)
		{
			bool bEnableDelivery = false;
			if(bEnableDelivery)
			{
				objPointBox.SetActive(true);
			}
			else
			{
				objPointBox.SetActive(false);
			}
		}
		
		if(grid != null)
		{
			// Repositions last, so the grid lays out after the labels and sprites have changed.
			grid.Reposition();
		}

	}
}
