/*
 * Shows the selected profile's image on this object's UITexture. It updates at Start and whenever
 * a profile-change message arrives while the object is enabled.
 */
using UnityEngine;

public class SelectedProfileUI : MonoBehaviour
{
	private UITexture tex;

	private void Awake()
	{
		tex = GetComponent<UITexture>();
	}

	void Start()
	{
	    UpdateView();
	}

	private void OnEnable()
	{
		Messenger.AddListener("OnProfileSelectedChange", UpdateView);
		Messenger.AddListener("OnProfileDataChange", UpdateView);
		Messenger.AddListener("OnProfileDataRefresh", UpdateView);
		Messenger.AddListener("OnProfileDataChange", UpdateView);//업데이트

	}

	private void OnDisable()
	{
		// Removes each listener added in OnEnable, so a disabled object stops updating.
		Messenger.RemoveListener("OnProfileSelectedChange", UpdateView);
		Messenger.RemoveListener("OnProfileDataChange", UpdateView);
		Messenger.RemoveListener("OnProfileDataRefresh", UpdateView);
		Messenger.RemoveListener("OnProfileDataChange", UpdateView);
	}

	private void UpdateView()
	{
		ProfileData targetProfile = PritevioPlatform.GetAccountManager().GetProfileManager().GetSelectedProfile();

		// When no profile is selected, a bundled default image is loaded from Resources.
		if (targetProfile == null)
		{
			//기본 프로필일때 이미지 없는 경우
			tex.mainTexture = (Resources.Load("profile_img01") as Texture);
		}
		else
		{
            tex.mainTexture = targetProfile.GetProfileImage();
		}
	}
}
