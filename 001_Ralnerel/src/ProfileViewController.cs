/*
 * Manages the header's profile list: up to three profile slots, add and edit entries, and the
 * open, close and edit toggle buttons. The layout depends on login state from the account manager
 * and on the profile count, and is refreshed each time the object is enabled. It subscribes to
 * OnProfileDataRefresh in Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;

// 상단 헤더의 프로필 관련
public class ProfileViewController : MonoBehaviour 
{
    /// <summary>
    /// The slot loops index profileBundle and editButtonBundle up to this count, so each array
    /// needs at least three entries.
    /// </summary>
    int maxProfileCount = 3;

    /// <summary>
    /// Set by OpenProfileList to the profile count minus one, which is the index of the last slot
    /// shown.
    /// </summary>
    public int activeProfileCount;

    public GameObject[] profileBundle;
    public GameObject[] editButtonBundle;

    public GameObject addObj;
    public GameObject editObj;

    public GameObject openButton;
    public GameObject closeButton;

    public GameObject editOpenButton;
    public GameObject editCloseButton;

    void Awake()
    {
        Messenger.AddListener("OnProfileDataRefresh", OnProfileDataRefresh);
    }
    void OnEnable()
    {
        RefreshUI();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("OnProfileDataRefresh", OnProfileDataRefresh);
    }

    /// <summary>
    /// Only slots that are currently active refresh; hidden slots are refreshed when
    /// OpenProfileList shows them.
    /// </summary>
    private void OnProfileDataRefresh()
    {
        for (int i = 0; i < profileBundle.Length; ++i)
            if (profileBundle[i].activeSelf)
                profileBundle[i].GetComponent<ProfileDataComponent>().RefreshView();
    }

    public void RefreshUI()
    {
        // Non-members see only the first slot, with no list or edit buttons. Members get the
        // edit-open button and the list close button with edit buttons hidden, while slot
        // visibility is left as it was.
        if (PritevioPlatform.GetAccountManager().IsCheckLoginRecord() == false)
        {
            for (int i=0;i< profileBundle.Length; ++i)
            {
                profileBundle[i].SetActive(false);
            }
            profileBundle[0].SetActive(true);
            ProfileListButtonHide();
            editCloseButton.SetActive(false);
            editOpenButton.SetActive(false);
        }
        else
        {
            for (int i=0; i<editButtonBundle.Length; ++i)
            {
                editButtonBundle[i].SetActive(false);
            }
            ProfileListButtonShow();
            editCloseButton.SetActive(false);
            editOpenButton.SetActive(true);
        }
    }

    public void ProfileListButtonHide()
    {
        openButton.SetActive(false);
        closeButton.SetActive(false);
    }

    /// <summary>
    /// Leaves open hidden and close shown, the same pair that OpenProfileList sets for an expanded
    /// list.
    /// </summary>
    public void ProfileListButtonShow()
    {
        openButton.SetActive(false);
        closeButton.SetActive(true);
    }

    public void OpenProfileList()
    {
        openButton.SetActive(false);
        closeButton.SetActive(true);

        // Example: two profiles give 1, so slots 0 and 1 show, slot 2 hides, and edit and add move
        // to y -300 and -150. A count of zero or above three matches no branch and leaves the
        // slots as they were.
        activeProfileCount = PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileCount() - 1;

        // With one profile only slot 0 shows, with edit placed at y -100 and add at y 74.
        if (activeProfileCount == 0)
        {
            for (int i = 0; i < maxProfileCount; ++i)
            {
                if (i <= activeProfileCount)
                {
                    profileBundle[i].SetActive(true);
                    profileBundle[i].GetComponent<ProfileDataComponent>().RefreshView();
                }
                else
                {
                    profileBundle[i].SetActive(false);
                }
            }

            addObj.SetActive(true);
            editObj.SetActive(true);

            MovePos(editObj, -100);
            MovePos(addObj, 74);
        }
        else if (activeProfileCount == 1)
        {
            for (int i = 0; i < maxProfileCount; ++i)
            {
                if (i <= activeProfileCount)
                {
                    profileBundle[i].SetActive(true);
                    profileBundle[i].GetComponent<ProfileDataComponent>().RefreshView();
                }
                else
                {
                    profileBundle[i].SetActive(false);
                }
            }

            addObj.SetActive(true);
            editObj.SetActive(true);

            MovePos(editObj, -300);
            MovePos(addObj, -150);
        }
        else if (activeProfileCount == 2)
        {
            for (int i = 0; i < maxProfileCount; ++i)
            {
                if (i <= activeProfileCount)
                {
                    profileBundle[i].SetActive(true);
                    profileBundle[i].GetComponent<ProfileDataComponent>().RefreshView();
                }
                else
                {
                    profileBundle[i].SetActive(false);
                }
            }
            editObj.SetActive(true);
            addObj.SetActive(false);
            MovePos(editObj, -300);
        }

        // 비회원이면 리스트를 보여주지 않는다.
        if (PritevioPlatform.GetAccountManager().IsCheckLoginRecord() == false)
        {
            for (int i = 0; i < profileBundle.Length; ++i)
            {
                profileBundle[i].SetActive(false);
            }
            profileBundle[0].SetActive(true);
            addObj.SetActive(false);

            ProfileListButtonHide();
        }
    }

    /// <summary>
    /// Every slot except slot 0 is hidden; slot 0 keeps its current state.
    /// </summary>
    public void CloseProfileList()
    {
        openButton.SetActive(true);
        closeButton.SetActive(false);

        addObj.SetActive(false);
        editObj.SetActive(false);

        for (int i = 0; i < maxProfileCount; ++i)
        {
            if(i!= 0)
                profileBundle[i].SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the whole local position, so x and z are reset to 0 along with the new y.
    /// </summary>
    private void MovePos(GameObject gob, float pYvalue)
    {
        gob.transform.localPosition =new Vector3(0, pYvalue,0);
    }

    public void ChangeEditButtonState()
    {
        // activeInHierarchy counts the edit-open button as hidden whenever any parent is inactive,
        // and the call then takes the closing branch.
        bool isOpen = editOpenButton.activeInHierarchy;

        // Entering edit mode shows all three edit buttons and hides both list buttons. Leaving
        // edit mode hides them and restores the list close button through ProfileListButtonShow.
        if (isOpen) 
        {
            editOpenButton.SetActive(false);
            editCloseButton.SetActive(true);

            for(int i = 0; i < maxProfileCount; ++i)
            {   
                editButtonBundle[i].SetActive(true);
            }

            ProfileListButtonHide();
        }
        else 
        {
            editOpenButton.SetActive(true);
            editCloseButton.SetActive(false);

            for(int i = 0; i < maxProfileCount; ++i)
            {
                editButtonBundle[i].SetActive(false);
            }

            ProfileListButtonShow();
        }
    }
}
