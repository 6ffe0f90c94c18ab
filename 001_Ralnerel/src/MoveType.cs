/// <summary>
/// Move type.
/// tween효과에 따른 UI 리스트 무빙 타입
/// </summary>
public enum MoveType {
	/// <summary>
	/// The show tween.
	/// </summary>
	ShowTween = 0,
	
	/// <summary>
	/// The hide tween.
	/// </summary>
	HideTween,
	
	/// <summary>
	/// The move back tween.
	/// </summary>
	MoveBackTween
}
