/*
 * Quest list result; the list starts empty, so no quests leaves it empty.
 */
using System.Collections.Generic;

public class QuestListResultData : ApiResultData
{
	public List<QuestData> questDataList = new List<QuestData>();
}
