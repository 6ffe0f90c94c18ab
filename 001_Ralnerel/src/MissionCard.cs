/*
 * Fills a mission card for one quest. RefreshView looks up the quest and its mission record, hides
 * the whole card if either is missing, and otherwise sets the icon, localized title, reward and a
 * heart icon box sized by the reward. Which button or label is shown depends on completion, the
 * reward state and whether the mission has a link. HeartAction marks the card and passes the
 * reward count to the shared heart animation.
 */
using UnityEngine;

public class MissionCard : MonoBehaviour
{
	public UISprite MissionImg;
	public GameObject tagDaily;
	public GameObject tagWeekly;
	public UILabel labelMissionTitle;
	public UILabel labelPoint;
	public GameObject btnPageLink;
	public GameObject btnGivePoint;
	public GameObject labelProgress;
	public GameObject labelFinish;

	private string quest_ID = string.Empty;
	public QuestData questData { get; set; }

	public GameObject HeartPos;
	/// <summary>
	/// Once HeartAction sets this flag it stays set, so later refreshes of a completed quest keep
	/// showing the finished label instead of the claim button.
	/// </summary>
	public bool isHeartAction;

	#region FloatingHeartSetup
	public GameObject iconbox0;
	public GameObject iconbox1;
	public GameObject iconbox2;

	/// <summary>
	/// Local positions for labelPoint, one per icon box: index 0 for a reward of 1, index 1 for
	/// other rewards below 10, and index 2 for 10 or more.
	/// </summary>
	public Vector3[] labelPointPos;
	#endregion


	public void ResetView(string questID)
	{
		this.quest_ID = questID;
		
		RefreshView();
	}

	public MissionData mData;

	public void RefreshView()
	{
		this.questData = PritevioPlatform.GetQuestsController().GetQuestDataByQuestID(this.quest_ID);

		mData = questData != null ? PritevioPlatform.GetTableData().GetMissionDataController().GetMissionDataByID(questData.quest_ID) : null;

		if (questData == null || mData == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		tagDaily.SetActive(false);
		tagWeekly.SetActive(false);

		MissionImg.spriteName = mData.GetSpriteNameByCode(mData.iconCode);

        labelMissionTitle.text = PritevioPlatform.GetLocalizeManager().ReturnId(mData.stringKey);

		labelPoint.text = "+" + mData.reward;

		#region HeartIconBox Setting
		SetHeartIconBoxUI();
		#endregion
		if (questData.isComplete)
		{
			// A resultQuestType of 0 shows the finished label. Any other value shows the claim
			// button.
			if (questData.resultQuestType == 0)
			{
				btnGivePoint.SetActive(false);
				labelFinish.SetActive(true);
			}
			else
			{
				btnGivePoint.SetActive(true);
				labelFinish.SetActive(false);
			}

			btnPageLink.SetActive(false);
			labelProgress.SetActive(false);

			#region ifHeartAction
			if (this.isHeartAction)
			{
				GiveHeartActionUI();
			}
			#endregion
		}
		else
		{
			// An empty link or the value N means there is nothing to open, so only the in-progress
			// label is shown.
			if (string.IsNullOrEmpty(mData.link) || mData.link=="N")
			{
				btnGivePoint.SetActive(false);
				btnPageLink.SetActive(false);
                
				labelProgress.SetActive(true);
                labelFinish.SetActive(false);
			}
			else
			{
				btnGivePoint.SetActive(false);
				btnPageLink.SetActive(true);

				labelProgress.SetActive(false);
				labelFinish.SetActive(false);
			}
		}
	}

	#region GiveHeartAction
	private void GiveHeartActionUI()
	{
		btnGivePoint.SetActive(false);
		labelFinish.SetActive(true);
	}
	#endregion

	#region HeartIconBox Setting
	private void SetHeartIconBoxUI()
	{
		this.iconbox0.SetActive(false);
		this.iconbox1.SetActive(false);
		this.iconbox2.SetActive(false);

		// The reward string must parse as an integer. For example, 5 picks box 1 and 12 picks box
		// 2, while 0 or a negative value also falls into the below-10 branch.
		int reward = int.Parse(mData.reward);

		if (reward == 1)
		{
			this.iconbox0.SetActive(true);
			this.labelPoint.transform.localPosition = labelPointPos[0];
		}
		else if (reward < 10)
		{
			this.iconbox1.SetActive(true);
			this.labelPoint.transform.localPosition = labelPointPos[1];
		}
		else if (reward >= 10)
		{
			this.iconbox2.SetActive(true);
			this.labelPoint.transform.localPosition = labelPointPos[2];
		}
	}
	#endregion

	public void HeartAction()
	{
		this.isHeartAction = true;
		GiveHeartActionUI();
		Linker.heartAction.GiftHeartAction(this.HeartPos, int.Parse(this.mData.reward));
	}
}
