/*
 * Drives one profile slot that shows either a plus button for an empty slot or a profile's name
 * and image, and keeps the emptyProfileCell and editMode flags that the page reads to route taps.
 * The page sets data first, then picks a mode, then calls UpdateView, and edit mode is entered
 * only when data is present.
 */
using UnityEngine;

public class PageModalProfileCell : MonoBehaviour {

    public UITexture profileTex;
    public UILabel name;
    public UISprite selectedMark;
    public GameObject editBtn;
    public GameObject profileContainer;
    public GameObject plusButtonContainer;

    public bool emptyProfileCell = false;
    public bool editMode = false;

    private ProfileData profileData;

	// Use this for initialization
	void Start () {
	}

    public void SetProfileData(ProfileData data)
    {
        profileData = data;
    }

    /// <summary>
    /// With null data the early return leaves the previous name and texture in place; empty slots
    /// hide them by switching to plus-button mode instead.
    /// </summary>
    public void UpdateView()
    {
        if (profileData == null)
        {
            return;
        }

        name.text = profileData.name;
        profileTex.mainTexture = profileData.GetProfileImage();
    }

    public void ChangePlusButtonMode()
    {
        gameObject.SetActive(true);
        plusButtonContainer.SetActive(true);
        profileContainer.SetActive(false);
        editBtn.SetActive(false);

        // This is the same grey that UnSelect uses, so an empty slot never looks selected.
        selectedMark.color = new Color32(207, 207, 207, 255);

        emptyProfileCell = true;
        editMode = false;
    }

    public void ChangeProfileMode()
    {
        gameObject.SetActive(true);
        plusButtonContainer.SetActive(false);
        profileContainer.SetActive(true);
        editBtn.SetActive(false);

        selectedMark.color = new Color32(255, 92, 48, 255);

        emptyProfileCell = false;
        editMode = false;
    }

    public void ChangeEditMode()
    {
        // A plus-button cell holds null data, so it never shows the edit button.
        if (profileData == null)
        {
            return;
        }

        editBtn.SetActive(true);

        editMode = true;
    }

    public void ReleaseEditMode()
    {
        editBtn.SetActive(false);
        editMode = false;
    }

    public void Select ()
    {
        selectedMark.color = new Color32(255, 92, 48, 255);
    }
    
    public void UnSelect()
    {
        selectedMark.color = new Color32(207, 207, 207, 255);
    }
	
}
