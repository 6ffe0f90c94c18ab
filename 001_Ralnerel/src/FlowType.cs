/*
 * FlowType
 * Flow 종류 
 */
public enum FlowType : int
{
	/// <summary>
	/// nomal is 0, so an unset FlowType field reads as nomal.
	/// </summary>
	nomal = 0,
	pageMaintain = 1
}
