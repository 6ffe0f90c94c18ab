/*
 * Birth-date picker with three centring scroll lists for month, day and year. Awake wires each
 * list's centre callback to its birth field and sizes the lists. RefreshPopup seeds the lists from
 * a profile or from the kept creation values. After 0.1 seconds it reads the values back and
 * re-centres each list that differs from the temp copy saved at the last close. OK validates the
 * date, reports it through the delegate and closes.
 */
using UnityEngine;
using System.Collections;
using System;

public class ProfileBirthSelectPopup : PopupComponent
{
	public birthDelegate delegateElbirthDelegate;

	public UICenterOnChild childMonth;
	public UICenterOnChild childDay;
	public UICenterOnChild childYear;

	public int birthMonth;
	public int birthDay;
	public int birthYear;

	public int tempMonth;
	public int tempDay;
	public int tempYear;

	public GameObject touchOffObject;

	public delegate void birthDelegate(int month, int day, int year);
	private ProfileData profileData;
	public int createProfileSaveYear;
	public int createProfileSaveMonth;
	public int createProfileSaveDay;
	/// <summary>
	/// The kept values survive only if wasOpenDatePicker is true when RefreshPopup runs without a
	/// profile. Otherwise they are reset to year 2000, month 1, day 1.
	/// </summary>
	public bool wasOpenDatePicker;

	void Awake()
	{
		createProfileSaveYear = 2000;
		createProfileSaveMonth = 1;
		createProfileSaveDay = 1;

		if (PlatformUiCamera.Instance.IsCameraActiveState())
		{
			PlatformUiCamera.Instance.SystemUICameraSetActive(false, false);
		}
		this.childMonth.onCenter = OnCenterBirthMonthData;
		this.childDay.onCenter = OnCenterBirthDayData;
		this.childYear.onCenter = OnCenterBirthYearData;
		InitBirthScrollItemCount();
	}

	private void InitBirthScrollItemCount()
	{
		// The year list has the current year minus 2000 plus one entries, so year 2000 itself is
		// included.
		int AgeForScrollCount = DateTime.Today.Year - 2000 ;
		childYear.GetComponent<BirthScrollItemSetup>().count = AgeForScrollCount + 1;
		childMonth.GetComponent<BirthScrollItemSetup>().count = 12;
		childDay.GetComponent<BirthScrollItemSetup>().count = 31;
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
	}

	public void ResetPopup(ProfileData profileData = null)
	{
		this.profileData = profileData;
		RefreshPopup(profileData);
	}

	public void RefreshPopup(ProfileData profileData)
	{
		if (profileData != null)
		{
			childYear.GetComponent<BirthScrollItemSetup>().year = int.Parse(profileData.profileBirth.year);
			childMonth.GetComponent<BirthScrollItemSetup>().month = int.Parse(profileData.profileBirth.month);
			childDay.GetComponent<BirthScrollItemSetup>().day = int.Parse(profileData.profileBirth.day);
		}
		else
		{
			if (wasOpenDatePicker == false)
			{
				createProfileSaveYear = 2000;
				createProfileSaveMonth = 1;
				createProfileSaveDay = 1;
			}
			childYear.GetComponent<BirthScrollItemSetup>().year = createProfileSaveYear;
			childMonth.GetComponent<BirthScrollItemSetup>().month = createProfileSaveMonth;
			childDay.GetComponent<BirthScrollItemSetup>().day = createProfileSaveDay;
		}
		StartCoroutine(ScrollViewCoroutine());
	}

	public override void ClosePopup()
	{
		// Saves the last centred values into the temp fields, which ScrollViewCoroutine compares
		// against on the next opening.
		this.tempMonth = this.birthMonth;
		this.tempYear = this.birthYear;
		this.tempDay = this.birthDay;

		base.ClosePopup();
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
	}

	IEnumerator ScrollViewCoroutine()
	{
		yield return new WaitForSeconds(0.1f);
		this.birthYear = childYear.GetComponent<BirthScrollItemSetup>().year;
		this.birthMonth = childMonth.GetComponent<BirthScrollItemSetup>().month;
		this.birthDay = childDay.GetComponent<BirthScrollItemSetup>().day;

		if (this.tempYear != this.birthYear)
		{
			childYear.GetComponent<BirthScrollItemSetup>().Centering();

		}
		if ( this.tempMonth != this.birthMonth)
		{
			childMonth.GetComponent<BirthScrollItemSetup>().Centering();
		}
		if ( this.tempDay != this.birthDay)
		{
			childDay.GetComponent<BirthScrollItemSetup>().Centering();
		}
	}

	void OnCenterBirthMonthData(GameObject go)
	{
		this.birthMonth = go.GetComponent<MonthItemPrefabData>().number;
	}

	void OnCenterBirthDayData(GameObject go)
	{
		// The day and year callbacks also read MonthItemPrefabData, so those list items must carry
		// that component as well.
		this.birthDay = go.GetComponent<MonthItemPrefabData>().number;
	}

	void OnCenterBirthYearData(GameObject go)
	{
		this.birthYear = go.GetComponent<MonthItemPrefabData>().number;
	}

	public void OnClickOkButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		ProfileBirthData profileBirthData = new ProfileBirthData();
		DateTime birthdat;
		// The date is checked by parsing year-month-day text. An impossible day, such as 31 in
		// month 2, fails to parse, so the day falls back to 1 while the month and year are kept.
		bool isParseSucccess = DateTime.TryParse(string.Format("{0}-{1}-{2}",birthYear.ToString(), birthMonth.ToString(), birthDay.ToString()), out birthdat);

		if(isParseSucccess)
		{
			profileBirthData.year = birthYear.ToString();
			profileBirthData.month = birthMonth.ToString();
			profileBirthData.day = birthDay.ToString();
		}
		else
		{
			profileBirthData.day = "1";
			birthDay = 1;
		}

		// The chosen values are stored for the next opening only when a profile is being created.
		if ( profileData == null ) 
		{
			createProfileSaveYear = birthYear;
			createProfileSaveMonth = birthMonth;
			createProfileSaveDay = birthDay;
		}
		// The delegate must be assigned before OK is pressed. It receives month, day and year in
		// that order.
		delegateElbirthDelegate(birthMonth, birthDay, birthYear);

		ClosePopup();
	}
}
