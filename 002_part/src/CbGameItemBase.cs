/*
 * Base of the Cb game items. A game item owns check items (right answers), wrong check items,
 * drag items and the interaction items it plays on success or failure. StartAction plays
 * startActionItem and arms the TimeCheck_GameItem loop, which after startDelayTime resets the
 * item and after processStartDelayTime enables its check items. Check items report through
 * SuccessStep and FailStep; the loop then waits the matching delay, plays endActionItem when the
 * last answer came in, and calls SendSuccessStep or SendFailStep, which subclasses pass on to
 * the mini-game manager or a parent action item. While bProcessNextStep is set, check items drop
 * further answers for nextCountDelayTime seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbGameItemBase : MonoBehaviour
{
	public List<GameObject> checkItems = new List<GameObject>();
	public List<GameObject> wrongCheckItems = new List<GameObject>();
	public List<GameObject> dragItems = new List<GameObject>();
	public List<GameObject> success_InteractionItems = new List<GameObject>();
	public List<GameObject> fail_InteractionItems = new List<GameObject>();

	public GameObject startActionItem;
	public GameObject waitingActionItem;
	public GameObject endActionItem;

	// 모드
	public bool bMultiAnswerMode = false;		// 정답 여러개, 모두 맞추면 성공
	public bool bMultiAnswerMode_CheckBoxReCheck = false;
	public bool bSelectMode = false;			// 하나 선택, 선택한 아이템의 연출
	public bool bIndexMode = false;				// correctIndex 의 아이템이 정답
	public bool bOrderMode = false;				// checkItems 순서대로 선택
	public bool bReplayModeOnFailure = false;
	public int correctIndex = 0;

	// 지연 시간
	public float startDelayTime = 0f;
	public float processStartDelayTime = 0f;
	public float successStepDelayTime = 1f;
	public float failStepDelayTime = 1f;
	public float nextCountDelayTime = 0.5f;
	public float endDelayTime = 1f;

	// 진행 상태
	[HideInInspector] public int CurrentCount = 0;
	[HideInInspector] public bool bStartAction = false;
	[HideInInspector] public bool bSuccessStep = false;
	[HideInInspector] public bool bFailStep = false;
	[HideInInspector] public bool bProcessNextStep = false;
	[HideInInspector] public bool bEndAction = false;
	[HideInInspector] public bool bWaitingAction = false;

	public virtual void Awake()
	{
		CurrentCount = 0;
		bProcessNextStep = false;
		EnableItems(false);
		StartCoroutine("TimeCheck_GameItem");
	}

	//------------------------------------------
	// 게임 시작
	public virtual void StartAction()
	{
		ResetData();

		if(startActionItem != null)
		{
			bStartAction = true;
			startActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			bStartAction = false;
			ProcessStart();
		}

		StopCoroutine("TimeCheck_GameItem");
		StartCoroutine("TimeCheck_GameItem");
	}

	public virtual void ProcessStart()
	{
		bProcessNextStep = false;
		EnableItems(true);
	}

	public virtual void ResetData()
	{
		CurrentCount = 0;

		int index = 0;
		foreach(GameObject checkItem in checkItems)
		{
			if(checkItem != null)
			{
				checkItem.SetActive(true);
				checkItem.SendMessage("DynamicSetGameItem", gameObject, SendMessageOptions.DontRequireReceiver);
				checkItem.SendMessage("SetIndex", index, SendMessageOptions.DontRequireReceiver);
				checkItem.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
				index++;
			}
		}

		foreach(GameObject wrongItem in wrongCheckItems)
		{
			if(wrongItem != null)
			{
				wrongItem.SetActive(true);
				wrongItem.SendMessage("DynamicSetGameItem", gameObject, SendMessageOptions.DontRequireReceiver);
				wrongItem.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
			}
		}

		foreach(GameObject dragItem in dragItems)
		{
			if(dragItem != null)
			{
				dragItem.SendMessage("DynamicSetGameItem", gameObject, SendMessageOptions.DontRequireReceiver);
				dragItem.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
			}
		}

		foreach(GameObject successItem in success_InteractionItems)
		{
			if(successItem != null)
				successItem.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
		}
	}

	// 체크 아이템 활성화 (true: 연결 후 시작, false: 연결 해제 후 비활성)
	public virtual void EnableItems(bool enable)
	{
		EnableItemList(checkItems, enable);
		EnableItemList(wrongCheckItems, enable);
		EnableItemList(dragItems, enable);
	}

	void EnableItemList(List<GameObject> items, bool enable)
	{
		foreach(GameObject item in items)
		{
			if(item == null)
				continue;

			if(enable)
			{
				item.SetActive(true);
				item.SendMessage("DynamicSetGameItem", gameObject, SendMessageOptions.DontRequireReceiver);
				item.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
				item.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				item.SendMessage("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
				item.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
				item.SetActive(false);
			}
		}
	}

	// Order 모드: 다음 차례의 체크 아이템인지
	public virtual bool CheckOrderMode(GameObject checkItem)
	{
		return CurrentCount < checkItems.Count && checkItems[CurrentCount] == checkItem;
	}

	//------------------------------------------
	// 체크 아이템 결과
	public virtual void SuccessStep(int index_checkitem)
	{
		bProcessNextStep = true;

		if(bMultiAnswerMode)
		{
			CurrentCount++;
			PlayInteractionItem(success_InteractionItems, index_checkitem);

			if(checkItems.Count == CurrentCount)
			{
				bSuccessStep = true;
				EnableItems(false);
				CheckEndAction();
				if(bMultiAnswerMode_CheckBoxReCheck)
					StopCoroutine("TimeCheck_MultiAnswerReCheck");
			}
			else if(bMultiAnswerMode_CheckBoxReCheck)
			{
				StopCoroutine("TimeCheck_MultiAnswerReCheck");
				StartCoroutine("TimeCheck_MultiAnswerReCheck");
			}
		}
		else if(bSelectMode)
		{
			PlayInteractionItem(success_InteractionItems, index_checkitem);

			bSuccessStep = true;
			EnableItems(false);
			CheckEndAction();
		}
		else if(bIndexMode)
		{
			CurrentCount++;
			PlayInteractionItem(success_InteractionItems, index_checkitem);

			bSuccessStep = true;
			EnableItems(false);
			CheckEndAction();
		}
		else
		{
			CurrentCount++;
			PlayInteractionItem(success_InteractionItems, CurrentCount - 1);

			bSuccessStep = true;
			EnableItems(false);
			CheckEndAction();
		}
	}

	// Wrong check items are numbered from 1 in the Inspector, so item n plays fail item n-1;
	// any other index plays the first one.
	public virtual void FailStep(int index_checkitem)
	{
		if(fail_InteractionItems != null && fail_InteractionItems.Count > 0)
		{
			int index = index_checkitem - 1;
			if(index < 0 || index >= fail_InteractionItems.Count)
				index = 0;
			PlayInteractionItem(fail_InteractionItems, index);
		}

		bFailStep = true;
	}

	void PlayInteractionItem(List<GameObject> items, int index)
	{
		if(items != null && index >= 0 && index < items.Count && items[index] != null)
			items[index].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void CheckEndAction()
	{
		if(endActionItem != null)
			bEndAction = true;
	}

	// 최종 성공 / 실패 (하위 클래스가 매니저나 부모 아이템에 전달)
	public virtual void SendSuccessStep()
	{
		Debug.Log("GameItem SendSuccessStep " + gameObject);
	}

	public virtual void SendFailStep()
	{
		Debug.Log("GameItem SendFailStep " + gameObject);
	}

	//------------------------------------------
	// 시간 처리
	public virtual IEnumerator TimeCheck_GameItem()
	{
		while(true)
		{
			if(bStartAction)
			{
				yield return new WaitForSeconds(startDelayTime);
				bStartAction = false;

				ResetData();
				yield return new WaitForSeconds(processStartDelayTime);
				ProcessStart();

				if(waitingActionItem != null)
					bWaitingAction = true;
			}

			if(bSuccessStep)
			{
				bWaitingAction = false;

				yield return new WaitForSeconds(successStepDelayTime);

				if(bEndAction)
				{
					endActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					yield return new WaitForSeconds(endDelayTime);
					bEndAction = false;
				}
				bSuccessStep = false;
				SendSuccessStep();
			}

			if(bFailStep)
			{
				yield return new WaitForSeconds(failStepDelayTime);

				bFailStep = false;
				SendFailStep();
			}

			if(bProcessNextStep)
			{
				yield return new WaitForSeconds(nextCountDelayTime);
				bProcessNextStep = false;
			}

			yield return null;
		}
	}

	// After a partial answer in multi-answer mode, the check boxes not yet completed start over,
	// so the next answer has to be checked in full again.
	public virtual IEnumerator TimeCheck_MultiAnswerReCheck()
	{
		yield return new WaitForSeconds(nextCountDelayTime);

		foreach(GameObject checkItem in checkItems)
		{
			if(checkItem == null || !checkItem.activeInHierarchy)
				continue;

			foreach(CbInteractionItem_CheckBox checkBox in checkItem.GetComponentsInChildren<CbInteractionItem_CheckBox>())
				checkBox.ResetData();
		}
	}
}
