/*
 * Holds one purchase-history record as plain fields and derives its end date from the registration
 * date plus a period in days.
 */
using System;
using Ralnerel;

public class BuyHistoryData
{
    public string appID;
    public string productID;
    public string payMethod;
    public string price;
    public string receipt;
    public string regDate;
    public string goodsType;
    public string goods;
	public int period;
	public string periodType;
    public string usingUnit;
    public string apiVerInfo;

	public string endDate
	{
		get
		{
            // A missing regDate yields a date ten days before today, so callers comparing it
            // against now see it as already ended.
            if (string.IsNullOrEmpty(regDate))
            {
                PDebug.Log("Error : Buy History Reg_Date Format");
                return DateTime.Today.AddDays(-10).ToString();
            }
			int checkDay = period;

			DateTime regDay = DateTime.Parse(regDate);
            // When periodType is the literal text "null", the period comes from the product table
            // if the product exists. For example, a table period of 31 gives regDate plus 31 days.
            if(periodType == "null")
            {
                InAppProductData prodData = PritevioPlatform.GetTableData().GetProductDataController().GetInAppProduct(productID);
                if (prodData != null)
                {
                    checkDay = prodData.period;
                }
            }
			 
			return regDay.AddDays(checkDay).ToString();
		}
	}
}
