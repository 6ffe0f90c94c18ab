/*
 * Builds the profile page from the account's profile list, fills three cells in order and turns
 * each slot past the end of the list into a plus button. UpdateView reloads the data and leaves
 * edit mode; it runs on Start, on enable, after a selection and on three messenger events.
 * OnSelect sends a tap to account join, profile creation, profile editing or profile selection,
 * based on the cell's flags.
 */
using UnityEngine;

/**
 * Profile Page.
 * PageModalProfileCell을 3개갖는 cellRoot를 가집니다. 
 * 
 * 플러스 버튼과, 만들어진 프로필이 번갈아 나타나는 형태를 갖습니다.
 */
public class PageModalProfileMain : PageModalComponent
{
    public GameObject cellRoot;
    public GameObject editContainer;
    public GameObject completeContainer;

	private PageModalProfileCell[] cells;
	private ProfileData[] profileData;

	void Start () {
		// Cells come in hierarchy order and later code indexes 0 to 2, so cellRoot needs at least
		// three cell children.
		cells = cellRoot.GetComponentsInChildren<PageModalProfileCell>();
		UpdateView();
	}

    public override void ShowPopup()
    {
        base.ShowPopup();
        GASendLog.SendScreen("profile_home");
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
    }

	/// <summary>
	/// Listeners are added here and removed in OnDisable, so a hidden page does not refresh;
	/// UpdateView returns early until Start has filled cells.
	/// </summary>
	void OnEnable()
	{	
		Messenger.AddListener("OnProfileDataRefresh", UpdateView);
		Messenger.AddListener("OnProfileSelectedChange", UpdateView);
		Messenger.AddListener("OnProfileDataChange", UpdateView);
		
		UpdateView();
	}
	
	void OnDisable() {
		Messenger.RemoveListener("OnProfileDataRefresh", UpdateView);
		Messenger.RemoveListener("OnProfileSelectedChange", UpdateView);
		Messenger.RemoveListener("OnProfileDataChange", UpdateView);
	}
	
	public void OnSelect(GameObject go)
	{
		// The cell index is the integer after the first four characters of the tapped object's
		// name, so a suffix "2" picks cells[2]; a name without a number there throws.
		int index = int.Parse(go.name.Substring(4));
		PageModalProfileCell cell = cells[index];
		
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		
		if (cell.emptyProfileCell)
		{
			//게스트일때는 회원가입버튼을 보여준다.
			if(PritevioPlatform.GetAccountManager().IsGuestIdMember())
			{
				PritevioPlatform.GetQuickPopupManager().MemberJoinShowPopup();
				return;
			}

			// create profile.
			PageModalController.Show("Popup0_Profile_Child_Create", PageModalController.PageFlag.OverTop);
		}
		else
		{
			if (cell.editMode)
			{
                //삭제하지 않고 수정 모드로 바꾼다.

				PopupProfileModify modify = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal ("Popup0_Profile_Child_Modify") as PopupProfileModify;
				modify.SetTargetProfileData(profileData[index], index);
				PageModalController.Show("Popup0_Profile_Child_Modify", PageModalController.PageFlag.OverTop);
			}
			else 
			{
				// select profile.
				PritevioPlatform.GetAccountManager().GetProfileManager().SetSelectProfileIndex(index);
				UpdateView();
			}
		}
	}


	public void UpdateView()
	{
		if (cells == null)
		{
			return;
		}
		
		// init profile cell.
		profileData = PritevioPlatform.GetAccountManager().GetProfileManager().LoadProfileBundle();
		int selectProfileIndex = PritevioPlatform.GetAccountManager().GetProfileManager().GetSelectProfileIndex();



		// The page always has three slots. Profiles past the third are not shown, and two profiles
		// give two profile cells and one plus cell.
		for (int i=0; i < 3; ++i)
		{
			PageModalProfileCell cell = cells[i];

			// prfile cell.
			if (i < profileData.Length)
			{
				cell.SetProfileData(profileData[i]);
				cell.ChangeProfileMode();
				cell.UpdateView();

				// selected profile.
				if (selectProfileIndex != i)
				{
					cell.UnSelect();
				}
				else
				{
					cell.Select();
				}
			}
			else // empty cell.
			{
				cell.SetProfileData(null);
				cell.ChangePlusButtonMode();
			}
		} // end for.
        // Every refresh leaves edit mode, so a data change during editing brings back the normal
        // buttons.
        editContainer.SetActive(true);
        completeContainer.SetActive(false);

        for (int i=0; i < 3; ++i)
        {
            cells[i].ReleaseEditMode();
        }
    }

    public void OnEdit()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

        editContainer.SetActive(false);
        completeContainer.SetActive(true);

        for (int i=0; i < 3; ++i)
        {
            PageModalProfileCell cell = cells[i];
            cell.ChangeEditMode();
        }
    }

    public void OnEditComplete()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

        editContainer.SetActive(true);
        completeContainer.SetActive(false);

        for (int i=0; i < 3; ++i)
        {
            PageModalProfileCell cell = cells[i];
            cell.ReleaseEditMode();
        }
    }
	
	
}
