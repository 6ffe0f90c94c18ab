/*
 * Coupon code entry popup that formats typed text into hyphen-separated groups of four, validates
 * it and redeems it. GetInputBoxText processes the current text, uppercasing while the cursor
 * moves forward and appending hyphens. SubmitInputText reformats the whole value, stores the
 * hyphen-free code in realCouponValue, and enables OK only for exactly 16 uppercase letters or
 * digits. OnClickUseCoupon sends realCouponValue, so it depends on SubmitInputText having run. A
 * successful redemption refreshes permissions, purchase history and the coupon list in turn, then
 * confirms and rebuilds the coupon page.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class PopupInputCoupon : RalnerelPopupUIView
{
	public UIInput inputCouponNumber;
	public UISprite inputBox;
	public UILabel inputLabel;
	public ButtonComponent btnOk;
	/// <summary>
	/// Set by CheckStrValue; it drives the OK button state and the input colors.
	/// </summary>
	public bool checkCouponNumber = false;

	/// <summary>
	/// The code with hyphens and spaces removed and uppercased. OnClickUseCoupon sends this value.
	/// </summary>
	public string realCouponValue = string.Empty;

	/// <summary>
	/// Cursor position from the previous GetInputBoxText call. AddSeparator appends a hyphen only
	/// when the cursor has moved forward past it.
	/// </summary>
	public int oldCursorPosition = 0;
	/// <summary>
	/// Highest cursor position reached while uppercasing. It resets to 0 on submit and when the
	/// code reaches 16 characters.
	/// </summary>
	public int saveCursorPosition = 0;
	public string spectorCheckCopyStr = string.Empty;

	UnityEngine.Color32 black = new Color32(0,0,0,255);
	UnityEngine.Color32 red = new Color32(236,90,41,255);
	UnityEngine.Color32 gray = new Color32(172,172,172,255);
	
	/// <summary>
	/// Gates uppercasing in GetInputBoxText. It is cleared when the cursor does not move forward
	/// and set again when the box is empty, the code reaches 16 characters, or the view refreshes.
	/// </summary>
	public bool test0 = true;

	public override void ShowView()
	{
		base.ShowView();
	}

	public override void CloseView()
	{
		base.CloseView();
	}

	/// <summary>
	/// Clears the text and all cursor tracking, so the popup starts empty with OK disabled.
	/// </summary>
	public override void RefreshView()
	{
		inputCouponNumber.value = string.Empty;
		realCouponValue = string.Empty;
		spectorCheckCopyStr = string.Empty;
		oldCursorPosition = 0;
		saveCursorPosition = 0;
		
		test0 = true;

		btnOk.ButtonDisable();
	}

	public void GetInputBoxText()
	{
		inputCouponNumber.activeTextColor = black;
		inputLabel.color = black;
		inputBox.color = gray;
		
		// Three cases follow. Empty text re-enables uppercasing. A cursor past saveCursorPosition
		// uppercases while test0 is set. Any other cursor position, such as after a deletion,
		// clears test0.
		int currentCursorPosition = inputCouponNumber.cursorPosition;

		if(inputCouponNumber.value == string.Empty)
		{
			test0 = true;
		}
		else if(saveCursorPosition < currentCursorPosition)
		{
			if(test0)
			{
				inputCouponNumber.value = inputCouponNumber.value.ToUpper();
				saveCursorPosition = currentCursorPosition;
			}
		}
		else
		{			
			test0 = false;
		}

		AddSeparator(currentCursorPosition);
		CheckSeparator();
	}

	public void SubmitInputText()
	{
		test0 = false;

		saveCursorPosition = 0;

		inputCouponNumber.value = inputCouponNumber.value.ToUpper();

		InsertSeparator();

		CheckStrValue();

		CheckLoginButton();
	}

	private void ShowAnimation()
	{
		
		// The position is reset to the local origin before any animation.
		this.transform.localPosition = Vector3.zero;
		
		if (PritevioPlatform.GetAppManager().IsPlatformScene())//디어라 메인 씬일때만 애니메이션 동작함
		{
			PopupAnimationController.PageAnimation(gameObject, 0f);
		}

	}

	void CheckLoginButton()
	{
		if(checkCouponNumber)
		{
			btnOk.ButtonEnable();
		}
		else
		{
			btnOk.ButtonDisable();
		}

		InputBoxColorChange(checkCouponNumber);
	}

	public void InputBoxColorChange(bool value)
	{
		if(value)
		{
			inputLabel.color = black;
			inputBox.color = gray;
		}
		else
		{
			inputCouponNumber.activeTextColor = red;
			inputLabel.color = red;
			inputBox.color = red;
		}
	}

	bool IsCheckCouponNumber(string number)
	{
		if (string.IsNullOrEmpty(number))
		{
			return false;
		}
		
		// Accepts exactly 16 characters, each an ASCII digit or uppercase letter, so hyphens must
		// already be stripped.
		Regex rx = new Regex("^[0-9A-Z]{16}$");
		return rx.IsMatch(number);
	}

	void AddSeparator(int currentCursorPosition)
	{
		// A hyphen is appended when a forward edit leaves exactly 4, 9 or 14 characters: typing
		// the fourth character of ABCD gives ABCD-. At most one check matches per call, because
		// appending lengthens the value past the next threshold.
		if(oldCursorPosition < currentCursorPosition)
		{
			if(inputCouponNumber.value.Length == 4)
			{
				inputCouponNumber.value = inputCouponNumber.value + "-";
			}
			if(inputCouponNumber.value.Length == 9)
			{
				inputCouponNumber.value = inputCouponNumber.value + "-";
			}
			if(inputCouponNumber.value.Length == 14)
			{
				inputCouponNumber.value = inputCouponNumber.value + "-";
			}
		}
		oldCursorPosition = currentCursorPosition;
	}

	void CheckSeparator()
	{
		// When 16 code characters are present, the whole value is reformatted at once. This also
		// covers text that arrived without hyphens, such as a full paste.
		string removeSeparatorValue = inputCouponNumber.value.Replace("-", string.Empty);
		
		if(removeSeparatorValue.Length == 16)
		{
			saveCursorPosition = 0;
			
			test0 = true;

			InsertSeparator();
		}
	}

	/// <summary>
	/// Strips hyphens, counts groups of four rounding up, and inserts a hyphen after every group
	/// but the last. With 10 characters, 10/4 is 2 with remainder 2, so there are 3 groups, with
	/// hyphens inserted at 4 and 9, giving XXXX-XXXX-XX.
	/// </summary>
	void InsertSeparator()
	{
		inputCouponNumber.value = inputCouponNumber.value.Replace("-", string.Empty);
		
		int couponNumberSeparatorMultiplier = inputCouponNumber.value.Length / 4;
		
		int couponRemainder = inputCouponNumber.value.Length % 4;
		
		if(couponRemainder != 0)
		{
			couponNumberSeparatorMultiplier++;
		}
		
		string tmpStr = inputCouponNumber.value;
		
		for(int i = 1; i < couponNumberSeparatorMultiplier; i++)
		{
			tmpStr = tmpStr.Insert(i*4+(i-1),"-");
		}
		
		inputCouponNumber.value = tmpStr.ToUpper();
	}

	void CheckStrValue()
	{
		realCouponValue = RemoveSeparator();

		checkCouponNumber = IsCheckCouponNumber(realCouponValue);
	}

	public string RemoveSeparator()
	{
		string tempStr = inputCouponNumber.value;

		// Spaces and hyphens are dropped and case is raised, so abcd-1234 becomes ABCD1234.
		tempStr = tempStr.Trim();
		tempStr = tempStr.Replace(" ",string.Empty);
		tempStr = tempStr.Replace("-",string.Empty);
		tempStr = tempStr.ToUpper();

		return tempStr;
	}

	public void OnClickUseCoupon()
	{
		Debug.Log("OnClickUseCoupon");

		ApiRequestCouponUse apiRequestCouponUse = new ApiRequestCouponUse(realCouponValue, ApiRequestCouponUseCallBack);
		PritevioPlatform.PostRequest(apiRequestCouponUse);
	}

	private void ApiRequestCouponUseCallBack(ApiResultData aRd)
	{
		CouponUseResultData curd = aRd as CouponUseResultData;

		// On success the refresh chain begins. On failure a not-usable alert is shown and this
		// popup stays open.
		if(curd.Success())
		{
			PritevioPlatform.PermissionManager.PermissionController.RequestPermission(ApiRequestEpisodePermissionListCallBack);
		}
		else
		{
			CouponStringTableController couponStrings = PritevioPlatform.GetTableData().GetCouponStringTableController();
			string message 		= couponStrings.ReturnId("C_alert_notuse");
			string okButton 	= couponStrings.ReturnId("C_btn_confirm");	

			PritevioPlatform.GetRalnerelPopupManager().RalnerelAlertController.Show(message, okButton, CallBackFunc)
				   .PreventEasyClose();
		}
	}

	private void CallBackFunc()
	{
	}

	/// <summary>
	/// The chain runs permissions, then purchase history, then the coupon list. Any failed step
	/// logs, calls Clear on the popup manager and stops the chain.
	/// </summary>
	private void ApiRequestEpisodePermissionListCallBack(ApiResultData aRd)
	{
		if (aRd.Success())
		{
			PritevioPlatform.BuyManager.BuyHistoryController.RequestBuyHistory(ApiRequestPurchaseHistoryCallBack);
		}
		else
		{
			Debug.Log("쿠폰사용성공, ApiRequestEpisodePermissionListCallBack 실패");
			
			PritevioPlatform.GetRalnerelPopupManager().Clear();
		}
	}
	
	private void ApiRequestPurchaseHistoryCallBack(ApiResultData aRd)
	{
		if (aRd.Success())
		{
			ApiRequestMyCouponList apiRequestMyCouponList = new ApiRequestMyCouponList(ApiRequestMyCouponListCallBack);
			PritevioPlatform.PostRequest(apiRequestMyCouponList);
		}
		else
		{
			Debug.Log("쿠폰사용성공, ApiRequestPurchaseHistoryCallBack 실패");
			
			PritevioPlatform.GetRalnerelPopupManager().Clear();
		}	
	}
	
	private void ApiRequestMyCouponListCallBack(ApiResultData aRd)
	{
		if (aRd.Success())
		{
			var couponStrings = PritevioPlatform.GetTableData().GetCouponStringTableController();
			string alertMessage = couponStrings.ReturnId("C_alert_enrollfinish");
			string okButton 	= couponStrings.ReturnId("C_btn_confirm");

			PritevioPlatform.GetRalnerelPopupManager().RalnerelAlertController.Show(alertMessage, okButton, AlertPopupCallbackNomal)
				   .PreventEasyClose();
		}
		else
		{
			Debug.Log("쿠폰사용성공, ApiRequestMyCouponListCallBack 실패");
			
			PritevioPlatform.GetRalnerelPopupManager().Clear();
		}
	}

	/// <summary>
	/// Runs when the confirmation alert is answered. It rebuilds the coupon page so the new coupon
	/// appears, then closes this input popup.
	/// </summary>
	private void AlertPopupCallbackNomal()
	{
		PageCoupon cur = PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPageModalController().Get("Popup_Page_Coupon", false) as PageCoupon;
		cur.Setup();
		cur.RefreshView();
		CloseView();
	}
}
