/*
 * Carries one shop product's display and sale data: id, texts, flags, a background color and an
 * int type.
 */
using UnityEngine;

public struct ShopProductData
{
	public bool isSale;
	
	public bool isServiceEnable;

	/// <summary>
	/// ProductType below defines 0 and 1 as int constants, the same type as this field.
	/// </summary>
	public int type;
	
	public string productId;

	public string gradeText;
	
	public string miniTitle;
	
	public string fullTitle;

	public string saleText;
	
	public string priceText;

	public string salePriceText;
	
	public string lang;

	public bool isHightLight;

	public bool isPromoSale;

	public string promoSaleText;

	public Color bgColor;
	
	public struct ProductType
	{
		public const int EPISODE_PACKAGE = 0;
		public const int LANGUAGE_UNLOCK_PACKAGE = 1;
	}
}
