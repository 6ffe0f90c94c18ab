/*
 * Describes one purchased product permission: product type, account, product and episode ids, and
 * registration and end dates kept as strings and parsed on each read. IsExpirationDate compares
 * the parsed end date with the platform's server time, and IsHaveLevel checks a level against the
 * product's level list from the product table.
 */
using UnityEngine;

public class ProductPermissionData{

    string productTypeName = null;
    string reg_datetime = null;
    string end_datetime = null;
    string account_id = null;
    string product_id = null;
    string episode_id = null;

    /// <summary>
    /// Starts as an empty string, unlike the other fields, which start as null.
    /// </summary>
    string serverDate = string.Empty;

    public ProductPermissionData(){
    }

    public string ProductTypeName { get { return productTypeName; } }

    public System.DateTime Reg_datetime
    {
        get { return TransformStrDateData(reg_datetime); }
    }

    public System.DateTime End_datetime
    { 
        get 
        {
            return TransformStrDateData(end_datetime);
        }
    }

    public string Account_id { get { return account_id; } }
    public string Product_id { get { return product_id; } }
    public string Episode_id { get { return episode_id; } }

    public string ServerDate { get { return serverDate; } }

    public void SetServerDate(string _serverDate)
    {
        serverDate = _serverDate;
    }

    public void SetProductTypeName(string _productTypeName)
    {
        productTypeName = _productTypeName;
    }

    public void SetAccountId(string _account_id)
    {
        account_id = _account_id;
    }

    public void SetProductId(string _product_id)
    {
        product_id = _product_id;
    }

    public void SetEpisodeId(string _episode_id)
    {
        episode_id = _episode_id;
    }

    public void SetRegDateTime(string _reg_datetime)
    {
        reg_datetime = _reg_datetime;
    }

    public void SetEndDateTime(string _end_datetime)
    {
        end_datetime = _end_datetime;
    }

    public bool IsExpirationDate()
    {
        // Compare is negative only when the end date is before the server time, so this returns
        // true while the end date is now or later and false once it has passed.
        int addValue = System.DateTime.Compare(End_datetime, PritevioPlatform.GetAppManager().GetPlatformDateTime().GetServerTime());

        if (addValue < 0)
        {
            return false;
        }

        return true;
    }

    public bool IsHaveLevel(int level)
    {
        InAppProductData inAppProductData = PritevioPlatform.GetTableData().GetProductDataController().GetInAppProduct(product_id);

        // A product missing from the table is treated as covering every level.
        if (null == inAppProductData)
        {
            return true;
        }

        string[] levelArr = inAppProductData.levelArr;

        for (int i = 0; i < levelArr.Length; i++)
        {
            int tcm = 0;
            // An entry that fails to parse leaves tcm at 0, so it matches only level 0; for levels
            // "1","3" a level of 3 returns true and 2 returns false.
            int.TryParse(levelArr[i], out tcm);
            if (level == tcm)
            {
                return true;
            }
        }

        return false;
    }

    System.DateTime TransformStrDateData(string dateData)
    {
        // Only the two known product types are parsed; the 'T' check picks a branch but both
        // branches call the same TryParse. Any other type, or text that fails to parse, yields
        // default DateTime (0001-01-01 00:00:00).
        if (ProductTypeName == "Period_Product")
        {
            bool isDateTime = dateData.Contains("T");
            System.DateTime transformRegDateTime;

            if (isDateTime == true)
            {
                if (System.DateTime.TryParse(dateData, out transformRegDateTime))
                {
                    return transformRegDateTime;
                }
            }
            else
            {
                if (System.DateTime.TryParse(dateData, out transformRegDateTime))
                {
                    return transformRegDateTime;
                }
            }
        }
        else if (ProductTypeName == "SOLO_EPISODE_Product")
        {
            bool isDateTime = dateData.Contains("T");
            System.DateTime transformRegDateTime;
             
            if (isDateTime == true)
            {
                if (System.DateTime.TryParse(dateData, out transformRegDateTime))
                {
                    return transformRegDateTime;
                }
            }
            else
            {
                if (System.DateTime.TryParse(dateData, out transformRegDateTime))
                {
                    return transformRegDateTime;
                }
            }
        }
        return new System.DateTime();
    }
}
