/*
 * Holds the quest list received from the server and sends the two quest requests. When
 * RequestQuestsList gets its reply, the list is replaced and onQuestsCallback is called. When
 * RequestCompleteQuest gets a successful reply, the matching local quest may be updated, and then
 * the server's resultQuestType is passed to onCompleteQuestCallback. Callers set the callback
 * before sending, as QuestsController does.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class QuestModel : MonoBehaviour
{
	public delegate void OnQuestsCallback();
	public OnQuestsCallback onQuestsCallback;
	public delegate void OnCompleteQuestCallback(int resultQuestType);
	public OnCompleteQuestCallback onCompleteQuestCallback;
	private List<QuestData> QuestsList = new List<QuestData>();

	#region MonoBehaviour
	void Start ()
	{

	}

	#endregion

	public void RequestQuestsList()
	{
		ApiRequestQuestList request = new ApiRequestQuestList(ReceiveQuestsList);

		PritevioPlatform.PostRequest(request);
	}

	public void ReceiveQuestsList(ApiResultData aRd)
	{	
		// The list is replaced, not merged, so quests that are no longer in the reply disappear
		// from the local list.
		QuestListResultData resultData = aRd as QuestListResultData;

		QuestsList.Clear ();
		QuestsList.AddRange (resultData.questDataList);

		if (onQuestsCallback != null)
		{
			onQuestsCallback();	
		}
	}

	public List<QuestData> GetQuestsList()
	{
		return QuestsList;
	}

	/// <summary>
	/// Never returns null: when no ID matches it returns a new empty QuestData, and writes to that
	/// object don't reach the list.
	/// </summary>
	public QuestData GetQuestByQuestID(string questID)
	{
		for (int i = 0; i < QuestsList.Count; i++)
		{
			if (QuestsList[i].quest_ID.Equals(questID))
				return QuestsList[i];
		}

		return new QuestData();
	}
	public void RequestCompleteQuest(string quest_ID, string profileID)
	{
		ApiRequestQuestComplete request = new ApiRequestQuestComplete(quest_ID, profileID, ReceiveCompleteQuest);

		PritevioPlatform.PostRequest(request);
	}

	public void ReceiveCompleteQuest(ApiResultData aRd)
	{	
		QuestRequestResultData resultData = aRd as QuestRequestResultData;

		if (resultData.Success())
		{
			QuestData recvQuestData = resultData.questData;

			if (recvQuestData == null)
				return;

				// Result type 0 (QUEST_ALERDY_COMPLETE in QuestsController) marks the local quest
				// as not able and copies the per-profile flags. Only profile IDs the local entry
				// already has are copied; new keys in the reply are ignored.
				if (recvQuestData.resultQuestType == 0)
			{
				QuestData lookUpData = GetQuestByQuestID(recvQuestData.quest_ID);

				lookUpData.isAble = false;
				lookUpData.resultQuestType = recvQuestData.resultQuestType;

				foreach (KeyValuePair<string, bool> recAbleData in recvQuestData.activeByProfileID)
				{
					if (lookUpData.activeByProfileID.ContainsKey(recAbleData.Key))
					{
						foreach (KeyValuePair<string, bool> ableData in lookUpData.activeByProfileID)
						{
							if (ableData.Key.Equals(recAbleData.Key))
							{
								lookUpData.activeByProfileID[recAbleData.Key] = recAbleData.Value;
								break;
							}
						}
					}				
				}
			}

			// Called for every successful reply with a non-null quest, whatever its result type. A
			// failed reply or a null quest never reaches the callback.
			if (onCompleteQuestCallback != null)
			{
				onCompleteQuestCallback(recvQuestData.resultQuestType);
			}			
		}
	}
}
