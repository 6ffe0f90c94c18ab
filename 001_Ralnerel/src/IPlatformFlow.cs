/// <summary>
/// Contract for a flow that can start, end while naming the next FlowName, and record itself as
/// current.
/// </summary>
public interface IPlatformFlow
{
	void FlowStart ();
	void FlowEnd (FlowName nextFlowName);
	void SetFlowControllerCurrentFlowName ();
}
