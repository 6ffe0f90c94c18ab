/*
 * Drives a recycling mission list. ResetView fetches the mission quests, shows a blank-data object
 * when there are none, sizes the wrap content's index range from how many items fit in the panel,
 * and activates and binds that many child cards. It then re-sorts the children and resets the
 * scroll position after a short delay. OnInitializeItem rebinds recycled cards during scrolling,
 * and RefreshView also redraws every active card.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionScrollViewController : MonoBehaviour {

	public UIScrollView scrollView;
	public UIWrapContent wrap;
	public GameObject objBlankData;
	
	private List<QuestData> questList = new List<QuestData>();
	
	public int nDefaultScrollViewItemCount = 4;
	public int nDataCount = 1;
	public int nWrapChildrenCount = 7;

	void OnEnable()
	{
		StartCoroutine(ResetScrollview());
	}
	void OnDisable()
	{
		if(this.objBlankData != null)
			this.objBlankData.SetActive(false);
	}

	public void ResetView()
	{
		this.questList = PritevioPlatform.GetQuestsController().GetMissionQuestList();

		if(this.questList.Count <= 0)
		{
			this.nDataCount = 0;
			if(this.objBlankData != null)
				this.objBlankData.SetActive(true);
		}
		else
		{
			this.nDataCount = this.questList.Count;
			if(this.objBlankData != null)
				this.objBlankData.SetActive(false);
		}

		// From ScrollView
		// 스크롤뷰의 아이템 수량 =  스크롤뷰의 넓이 / 아이템의 길이 을 몫으로 환산
		nDefaultScrollViewItemCount = Mathf.FloorToInt(scrollView.GetComponent<UIPanel>().width / wrap.itemSize);
		
        // Example: a panel 800 wide with an itemSize of 200 fits 4 items.
        nWrapChildrenCount = nDefaultScrollViewItemCount;
		wrap.minIndex = 0;
		// With no more quests than fit, maxIndex still spans a full view but only nDataCount cards
		// are active. For example, 4 that fit and 2 quests give a maxIndex of 3 and 2 active
		// cards.
		if (nDataCount <= this.nDefaultScrollViewItemCount)
		{
			wrap.maxIndex = nDefaultScrollViewItemCount - 1;
            nWrapChildrenCount = (nDefaultScrollViewItemCount - (nDefaultScrollViewItemCount - this.nDataCount));
		}
        else if (nDataCount >= wrap.transform.childCount)
        {
            wrap.maxIndex = nDataCount - 1;
            nWrapChildrenCount = wrap.transform.childCount;
        }
		else
		{
			wrap.maxIndex = nDataCount - 1;
			nWrapChildrenCount = nDataCount;
		}

		for (int i = 0; i < wrap.transform.childCount; ++i)
		{
			GameObject go = wrap.transform.GetChild(i).gameObject;
			go.gameObject.SetActive(false);
			if (i < nWrapChildrenCount)
			{
				go.gameObject.SetActive(true);
				go.GetComponent<MissionCard>().ResetView(questList[i].quest_ID);
			}
		}
		wrap.onInitializeItem = OnInitializeItem;

		if (!gameObject.activeInHierarchy)
		{
			return;
		}

		StartCoroutine(ResetScrollview());
	}

	private IEnumerator ResetScrollview()
	{
		// The sort and reset run after a 0.01 second wait, and only if the object is still active
		// at that point.
		yield return new WaitForSeconds(0.01f);
				
		if (gameObject.activeInHierarchy)
		{
			wrap.SortAlphabetically();

			scrollView.ResetPosition();
		}
	}

	// 내용 변경
	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		int nWrapIndex = realIndex;

		// realIndex can go past the list when maxIndex was padded to a full view. Cards at such
		// indices are not rebound.
		if (nWrapIndex < questList.Count)
		{
			go.GetComponent<MissionCard>().ResetView(questList[nWrapIndex].quest_ID);	
		}
	}

	public void RefreshView()
	{
		ResetView();

		// 뷰 갱신
		for (int i = 0; i < wrap.transform.childCount; ++i)
		{
			GameObject go = wrap.transform.GetChild(i).gameObject;
			if (go.activeSelf)
			{
				go.GetComponent<MissionCard>().RefreshView();
			}
		}

		if (this.questList.Count <= 0)
		{
			this.nDataCount = 0;
			if (this.objBlankData != null)
				this.objBlankData.SetActive(true);
		}
		else
		{
			this.nDataCount = this.questList.Count;
			if (this.objBlankData != null)
				this.objBlankData.SetActive(false);
		}
	}

	public void ResetPositionScrollView()
	{
		scrollView.GetComponent<UIScrollView>().ResetPosition();
	}
}
