/// <summary>
/// Two state enums: one for scale up, bounce and down phases, and one for show, standing, hide,
/// move and clear.
/// </summary>
public enum GameState_219_C1
{
	Idle,
	ScaleUp,
	ScaleBounce,
	ScaleDown
}
public enum GameState_219_C2
{
	Idle,
	Show,
	Standing,
	Hide,
	Move,
	Clear
}
