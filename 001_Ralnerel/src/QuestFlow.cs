/*
 * Flow step that asks the quests controller for the quest list; FlowStart itself does not move to
 * another flow.
 */
using UnityEngine;

/*
 * 작가님 퀘스트 리스트 Flow
 * */
public class QuestFlow : IPlatformFlow
{
	public QuestFlow()
	{

	}

	public void FlowStart()
	{
		PritevioPlatform.GetQuestsController().RequestQuestsList();
	}

	public void FlowEnd(FlowName nextFlowName)
	{
		// 다음 Flow 이동
		PritevioPlatform.GetFlowController().NextFlow (nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName()
	{
		FlowController.currentFlowName = FlowName.quest;
	}
}
