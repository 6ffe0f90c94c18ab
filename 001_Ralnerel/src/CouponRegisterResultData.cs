/*
 * Coupon registration result whose text flag is read without regard to case.
 */
using System;

public class CouponRegisterResultData : ApiResultData
{
    public string successRegi; // 성공유무 : TRUE/FALSE
    public string msg;
	
    public bool IsSuccessRegi()
    {
        if (string.IsNullOrEmpty(successRegi))
            return false;

        // Overwrites the field with its uppercase form; any value other than TRUE gives false.
        successRegi = successRegi.ToUpper();
        if (successRegi == "TRUE")
            return true;
        if (successRegi == "FALSE")
            return false;

        
        return false;
    }
}
