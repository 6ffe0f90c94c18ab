/*
 * Drives an episode map. It reads the furthest unlocked episode for its category from PlayerPrefs
 * and sets each episode icon, evaluation icon and path object to locked, unlocked or selected.
 * Start loads that progress, runs ResetData and then selects the furthest episode through
 * SetActiveIcon. Clicked icons call back into PlayEpisodeButton, PlayEvaluationButton and
 * SetActiveIcon. CheckUnlockIcon advances progress by one and saves it under the same per-category
 * key, and an OnPurchase message refreshes the top button label.
 */
using UnityEngine;

public class Controller_EpisodeMap : MonoBehaviour {
	public int indexCategory;
	public int indexSelectedEpisode;
	public int indexSeclectedEvaluation;
	
	public ObjEpisodeIcon[] EpiodeIcons;
	public Texture[] textureEpisodeThumbnails;
	public string[] strEpisodeTitles;
	public GameObject[] objOpenPaths;
	public ObjEvaluationIcon[] evaluationIcons;
	
	public GameObject mainUI;
	public GimmickController gimmickCon;
	public UILabel topButtonLabel;
	
	public MainUIImageCon mainUiImageCon = null;

	/// <summary>
	/// Furthest unlocked episode index, loaded from the MaxEpisode_Category key plus indexCategory;
	/// it can reach EpiodeIcons.Length once every episode is open.
	/// </summary>
	private int indexMaxEpisode;
	private int indexMaxStarPoint;

	void OnEnable()
	{
		if (mainUI.activeInHierarchy == true) {
			StopAllCoroutines();
			gimmickCon.EndGimmick();
			mainUI.SetActive(false);	
		}
		RefreshTopButtonLabel();
		
		// Pairs with the RemoveListener in OnDisable, so the label follows the OnPurchase
		// broadcast from ObjProgressBar.ClickPurchaseButton only while this map is enabled.
		Messenger.AddListener("OnPurchase", RefreshTopButtonLabel);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("OnPurchase", RefreshTopButtonLabel);
	}
	
	public void OnClickTopButton()
	{
		if (mainUiImageCon == null) {
			return;
		}
		
		// 퍼블릭은 항상 구입가능
		if (indexCategory == 0 || CheckPurchase()) {
			if (indexCategory == 0) {
				mainUiImageCon.OnImage2();
			}else if (indexCategory == 2) {
				mainUiImageCon.OnImage3();
			}else {
				mainUiImageCon.OnImage4();
			}
		}
	}
	
	void Start () {
		Debug.Log("Start :" + indexCategory);
		
		indexMaxEpisode = PlayerPrefs.GetInt("MaxEpisode_Category" + indexCategory.ToString(), 0);
		// In category 0, a stored progress of 0 with the Complete_quiz111 flag set is raised to 1
		// and saved back, so the flag alone opens episode 1.
		if (indexCategory == 0 && indexMaxEpisode == 0 && PlayerPrefs.GetInt("Complete_quiz111", 0) != 0)
		{
			indexMaxEpisode = 1;
			PlayerPrefs.SetInt("MaxEpisode_Category" + indexCategory.ToString(), indexMaxEpisode);
		}
		Debug.Log("Start indexMaxEpisode " + indexMaxEpisode);
		
		if (evaluationIcons.Length != 0 && indexCategory == 0)
		{
			evaluationIcons[0].controllerEpisodeMap = this;
			if (indexMaxEpisode == 0)
			{
				if (PlayerPrefs.GetInt("level01_PlayFreeEpisode", 0) == 0)
				{
					evaluationIcons[0].SetLockIcon();
				}
				else
				{
					evaluationIcons[0].SetUnLockIcon();
					// The UnLockIcon key makes this a one-time step: only the first unlock resets
					// every episode icon through SetCloseActiveIcon, and later starts skip it.
					if (PlayerPrefs.GetInt("UnLockIcon", 0) == 0)
					{
						PlayerPrefs.SetInt("UnLockIcon", 1);
						SetCloseActiveIcon();
					}
					else
					{
					}
					objOpenPaths[1].SetActive(true);
				}
			}
			else
			{
				evaluationIcons[0].SetUnLockIcon();
				if (PlayerPrefs.GetInt("UnLockIcon", 0) == 0)
				{
					PlayerPrefs.SetInt("UnLockIcon", 1);
					SetCloseActiveIcon();
				}
				else
				{
				}
				objOpenPaths[1].SetActive(true);
			}

			// A progress of 1 without the Complete_quiz111 flag is dropped to 0 in memory only;
			// the saved value stays 1.
			if (indexMaxEpisode == 1)
			{
				if (PlayerPrefs.GetInt("Complete_quiz111", 0) == 0)
				{
					indexMaxEpisode = 0;
					evaluationIcons[0].gameObject.SetActive(true);					
				}
				else
				{
					evaluationIcons[0].gameObject.SetActive(true);
					CheckPurchase();
				}
			}
			
			if (indexMaxEpisode > 1)
			{
				evaluationIcons[0].gameObject.SetActive(true);
			}
		}
		
		if (World.index_Category != 0)
		{
			CheckPurchase();
		}
		
		RefreshTopButtonLabel();
		
		// ResetData must run after indexMaxEpisode is final and before SetActiveIcon, because
		// SetActiveIcon redraws lock overlays from the bLock flags that ResetData sets.
		ResetData();
		
		indexSelectedEpisode = indexMaxEpisode;
		
		SetActiveIcon();
	}
	
	void RefreshTopButtonLabel()
	{
		if (topButtonLabel != null) {
			if (indexCategory == 0 || CheckPurchase ()) {
				topButtonLabel.text = "Learning goals";
			}else {
				topButtonLabel.text = "Purchase";		
			}
		}
	}
	
	public bool CheckPurchase()
	{
		return true;
	}
	
	/// <summary>
	/// Rebuilds every icon and path from indexMaxEpisode. When evaluationIcons is not empty it
	/// needs an entry for each episode icon, and objOpenPaths needs one more entry than
	/// EpiodeIcons, since index EpiodeIcons.Length is shown once all episodes are open.
	/// </summary>
	public void ResetData()
	{
		Debug.Log("indexMaxEpisode " + indexMaxEpisode);
		
		for (int i = 0; i < EpiodeIcons.Length; i++)
		{
			EpiodeIcons[i].indexEpisode = i;
			EpiodeIcons[i].controllerEpisodeMap = this;
			EpiodeIcons[i].episodeThumbnail = textureEpisodeThumbnails[i];
			EpiodeIcons[i].strEpisodeTitle = strEpisodeTitles[i];
			
			if (World.index_Category == 0)
			{
				// In World category 0, episode 1 stays locked until progress reaches 1 or the
				// Complete_quiz111 flag is set.
				if (i == 1 && indexMaxEpisode < 1)
				{
					if (PlayerPrefs.GetInt("Complete_quiz111", 0) != 0)
					{
						EpiodeIcons[i].ResetData();
					}
					else
					{
						EpiodeIcons[i].SetLockIcon();
					}
				}
				else
				{
					EpiodeIcons[i].ResetData();
					if (evaluationIcons.Length != 0)
					{
						evaluationIcons[i].ResetData();
					}
				}
			}
			else
			{
				EpiodeIcons[i].ResetData();
				if (evaluationIcons.Length != 0)
				{
					evaluationIcons[i].ResetData();
				}
			}
			
			// Episodes past the progress are locked and their paths hidden. Because
			// indexMaxEpisode is at least 0, i is at least 1 here, so i - 1 never drops below 0.
			// Example: progress 2 with 5 icons locks episodes 3 and 4 and evaluation icons 2 and
			// 3.
			if (i > indexMaxEpisode)
			{
				objOpenPaths[i].SetActive(false);
				EpiodeIcons[i].SetLockIcon();						
				if (evaluationIcons.Length != 0)
				{
					evaluationIcons[i - 1].SetLockIcon();
				}
			}
			else
			{
				objOpenPaths[i].SetActive(true);
			}
		}

		// The last evaluation icon stays open only when progress equals the evaluation count;
		// otherwise it is relocked, undoing the ResetData the loop gave it.
		if (evaluationIcons.Length != 0 && indexMaxEpisode == evaluationIcons.Length)
		{
			evaluationIcons[evaluationIcons.Length - 1].ResetData();
		}
		else if (evaluationIcons.Length != 0)
		{
			evaluationIcons[evaluationIcons.Length - 1].SetLockIcon();
		}
		
		if (indexMaxEpisode == EpiodeIcons.Length)
		{
			objOpenPaths[indexMaxEpisode].SetActive(true);
		}
		
		if (evaluationIcons.Length != 0 && indexCategory == 0)
		{
			if (indexMaxEpisode == 0)
			{
				if (PlayerPrefs.GetInt("level01_PlayFreeEpisode", 0) != 0)
				{
					objOpenPaths[1].SetActive(true);
					evaluationIcons[0].SetUnLockIcon();
				}
				else
				{
					objOpenPaths[1].SetActive(false);
					evaluationIcons[0].SetLockIcon();
				}
			}

			if (PlayerPrefs.GetInt("Complete_quiz111", 0) != 0)
			{
				// Shows only the first hidden path in array order, so a set Complete_quiz111 flag
				// reveals one path beyond the current progress.
				for (int i = 0; i < objOpenPaths.Length; i++)
				{
					if (objOpenPaths[i].activeSelf == false)
					{
						objOpenPaths[i].SetActive(true);
						break;
					}
				}
			}
			
		}

		CheckStarPoint();
	}
	
	public void PlayEpisodeButton()
	{
		if (CheckPurchase())
		{
			if (World.index_Category == 0 && World.index_Episode == 0)
			{
				string missingPurchesID = "level01_category001";
				if (PlayerPrefs.GetInt("Purchase_" + missingPurchesID, 0) != 0)
				{
					CheckUnlockIcon();
				}
			}
			else
			{
				CheckUnlockIcon();
			}
		}
	}
	
	public void SetCloseActiveIcon()
	{
		for (int i = 0; i < EpiodeIcons.Length; i++)
		{
			EpiodeIcons[i].SetActiveIcon();
		}
	}
	
	public void SetActiveIcon()
	{
		for (int i = 0; i < EpiodeIcons.Length; i++)
		{
			if (i == indexSelectedEpisode)
			{
				EpiodeIcons[i].SetActivePopupIcon();
			}
			else
			{
				EpiodeIcons[i].SetActiveIcon();
			}
		}
		
		for (int i = 0; i < evaluationIcons.Length; i++)
		{
			evaluationIcons[i].SetActiveIcon();
		}
	}
	
	public void CheckUnlockIcon()
	{
		// Advances progress only when the selected episode is at or past the furthest one and not
		// every episode is open. Example: with 5 episode icons, progress 2 and selection 2,
		// progress becomes 3, episode icon 3 and evaluation icon 2 unlock, path 3 shows and 3 is
		// saved; replaying episode 1 changes nothing.
		if (indexSelectedEpisode >= indexMaxEpisode && indexMaxEpisode < EpiodeIcons.Length)
		{
			indexMaxEpisode++;
			
			if (indexMaxEpisode < EpiodeIcons.Length)
			{
				EpiodeIcons[indexMaxEpisode].SetUnLockIcon();
				if (evaluationIcons.Length != 0)
				{
					evaluationIcons[indexMaxEpisode - 1].SetUnLockIcon();
				}
			}
			
			if (indexMaxEpisode == evaluationIcons.Length)
			{
				evaluationIcons[evaluationIcons.Length - 1].SetUnLockIcon();
			}
			
			objOpenPaths[indexMaxEpisode].SetActive(true);
			
			if (World.index_Category == 0 && PlayerPrefs.GetInt("Complete_quiz111", 0) != 0)
			{
				for (int i = 0; i < objOpenPaths.Length; i++)
				{
					if (objOpenPaths[i].activeSelf == false)
					{
						objOpenPaths[i].SetActive(true);
						break;
					}
				}
			}
			
			PlayerPrefs.SetInt("MaxEpisode_Category" + indexCategory.ToString(), indexMaxEpisode);
		}

		Debug.Log("CheckUnlockIcon indexMaxEpisode " + indexMaxEpisode);
		Debug.Log("CheckUnlockIcon indexSelectedEpisode " + indexSelectedEpisode);
	}
	
	public void PlayEvaluationButton()
	{
		Debug.Log ("indexSeclectedEvaluation : " + indexCategory);
		Debug.Log ("indexSeclectedEvaluation : " + indexSeclectedEvaluation);
	}

	public void SaveStarPoint(int starPoint)
	{
	}
	
	public void CheckStarPoint() {
		#region calc star
		int episodeSuccessCount = PlayerPrefs.GetInt("SuccessCount_quiz111", 0);
		

		int star = 0;
		// Maps the success count to stars: 0 gives 0, 1 gives 1, 2 or 3 give 2, and 4 or more give
		// 3.
		if (episodeSuccessCount == 0) star = 0;
		else {
			if (episodeSuccessCount < 2) star = 1;
			else if (episodeSuccessCount < 4) star = 2;
			else star = 3;
		}
		#endregion

		if (evaluationIcons.Length == 0) {
			return;
		}
		// Only the first evaluation icon's stars are set: star objects below the star count are
		// shown and the rest hidden, so 2 stars out of 3 objects shows indices 0 and 1.
		for (int i=0;i<evaluationIcons[0].starPointObjs.Length;i++) {
			if (i < star) {
				evaluationIcons[0].starPointObjs[i].SetActive(true);
			}else {
				evaluationIcons[0].starPointObjs[i].SetActive(false);
			}
		}
	}
}
