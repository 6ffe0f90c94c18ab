/*
 * Lists saved login IDs in the slots of loginIDArray and lets the user pick one to log in or
 * delete one. BindingData refills strIDList, and RefreshView maps it onto the slots and closes the
 * view when the list is empty. A pick leads to AccountLoginResult half a second later.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupEasyLogin : RalnerelPopupUIView
{

	public EasyLoginID[] loginIDArray;
	public UIGrid grid;
	
	private List<string> strIDList = new List<string>();
	
	private string selectedEmailId;

	private void OpenCall()
	{
		PopupEasyLogin popup = PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPopupController().Get("Popup_EasyLogin", false) as PopupEasyLogin;
		popup.ShowView();
	}

	public override void ShowView()
	{
		base.ShowView();
		BindingData();
		RefreshView();
	}

	public override void CloseView()
	{
		base.CloseView();
	}

	public override void RefreshView()
	{
		// When the list is empty the view closes, and the loop below still hides every slot.
		if(strIDList.Count == 0)
			CloseView();

		for(int i = 0; i < loginIDArray.Length; i ++)
		{
			// Slot i shows the i-th ID, and IDs beyond the slot count are not shown.
			if(i < strIDList.Count)
			{
				loginIDArray[i].ShowView();
				loginIDArray[i].ResetView(strIDList[i]);
			}
			else
			{
				loginIDArray[i].CloseView();
			}
		}

		grid.Reposition();
	}

	public void OnClickIDButton(EasyLoginID idObj)
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		selectedEmailId = idObj.GetLoginID();

		PDebug.Log("Login ID : " + selectedEmailId);

		idObj.SelectCheck();

		Invoke("TestResult",0.5f);
	}

	public void OnClickDeleteButton(EasyLoginID idObj)
	{
		string loginID = idObj.GetLoginID();

		Ralnerel.RalnerelApplicationContext.GetConext().GetAccountManager().RemoveRalnerelAccount(loginID);

		strIDList.Remove(loginID);

		PDebug.Log("Remove ID : " + loginID);

		RefreshView();
	}

	public void OnClickOtherIDLogin()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
	}

	public void AccountLoginResult(AccountLoginResultData pResult)
	{
		// Only res "0" counts as success. A null result or any other code removes the picked
		// account and rebuilds the list.
		if(pResult != null && pResult.res == "0")
		{
			CloseView();
		}
		else
		{
			Ralnerel.RalnerelApplicationContext.GetConext().GetAccountManager().RemoveRalnerelAccount(selectedEmailId);
			BindingData();
			RefreshView();
		}

		// On both branches, the toast for the picked ID is shown and the view closes.
		RalnerelToastUserEmail popup = PritevioPlatform.GetRalnerelPopupManager().GetRalnerelToastController().Get("RalnerelToast_UserEmail", false) as RalnerelToastUserEmail;
		popup.ResetView(selectedEmailId);
		popup.ShowView();

		CloseView();
	}

	private void BindingData()
	{
		strIDList.Clear();
		for(int i = 0; i < 3; i ++)
		{
			strIDList.Add(string.Format("ID{0}@gmail.com",i+1));
		}
	}
	
	/// <summary>
	/// Always passes null, so AccountLoginResult takes its failure branch.
	/// </summary>
	private void TestResult()
	{
		AccountLoginResult(null);
	}

}
