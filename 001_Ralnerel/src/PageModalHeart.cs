/*
 * A heart page modal with two tabs. ShowPopup highlights the first tab button and refreshes. The
 * two tab handlers switch which page object is active and which tab button is highlighted. Only
 * the first tab handler refreshes again.
 */
using UnityEngine;
using Mathf = UnityEngine.Mathf;
using System;

public class PageModalHeart : PageModalComponent
{
	public GameObject FirstPage;
	public GameObject SecondPage;

	//상단의 버튼 구현
	public TapButtonAction objTapButtonFirst;
	public TapButtonAction objTapButtonSecond;
	
	public UILabel labelMyHeart;
	public UILabel labelGiftHeart;


	#region override Func
	public override void ShowPopup()
	{
		base.ShowPopup();

		// Only the button highlight is reset here; the two page objects keep whatever active state
		// they had before.
		objTapButtonFirst.GetComponent<TapButtonAction>().ResetButton(true);
		objTapButtonSecond.GetComponent<TapButtonAction>().ResetButton(false);

		RefreshView();
	}
	public override void HidePopup()
	{
		base.HidePopup();
	}
	public override void ClosePopup()
	{
		base.ClosePopup();
	}
	#endregion

	#region
	public void ResetView()
	{

	}

	public void RefreshView()
	{
	}

	#endregion

	//탭 버튼 제어 구현부
	#region TapButton Mathod
	public void SelectFirstTapButton()
    {
		FirstPage.SetActive(true);
		SecondPage.SetActive(false);
		objTapButtonFirst.GetComponent<TapButtonAction>().ResetButton(true);
		objTapButtonSecond.GetComponent<TapButtonAction>().ResetButton(false);

		RefreshView();
	}

	/// <summary>
	/// Switches to the second page; unlike the first tab, it doesn't call RefreshView.
	/// </summary>
	public void SelectSecondTapButton()
	{
		FirstPage.SetActive(false);
		SecondPage.SetActive(true);
		objTapButtonFirst.GetComponent<TapButtonAction>().ResetButton(false);
		objTapButtonSecond.GetComponent<TapButtonAction>().ResetButton(true);
	}
	#endregion


	public void SelectMyHeartButton()
	{

	}

	public void SelectFreeHeartButton()
	{

	}
	
	// Use this for initialization
	void Start ()
    {
	
	}
	
}
