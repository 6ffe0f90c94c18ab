/*
 * Client-side state of one quest, with per-profile activity flags. resultQuestType starts at 1; a
 * value of 0 in a completion reply is what QuestModel acts on.
 */
using System.Collections.Generic;

public class QuestData
{
	public bool isAble;
	public bool isComplete;
	public string quest_ID = string.Empty;
	public Dictionary<string, bool> activeByProfileID = new Dictionary<string, bool>();
	public int resultQuestType = 1;
}
