/// <summary>
/// 플로우 이름 상수.
/// MAIN_LEVEL: the flow name while no start-up flow runs (FlowController sets defaultName at endAllFlow), i.e. the user
/// is free on the main level.
/// </summary>
public static class FLOW_CONTROL_NAME
{
	public const FlowName MAIN_LEVEL = FlowName.defaultName;
}
