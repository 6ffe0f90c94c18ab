/*
 * Quest completion result holding one quest, preset to an empty QuestData.
 */
using UnityEngine;

public class QuestRequestResultData : ApiResultData {

	public QuestData questData = new QuestData ();

}
