using System;

/// <summary>
/// Popup Type 
/// 공용 팝업 리소스 구분용 enum class
/// </summary>
public enum PopupType {
	/// <summary>
	/// The nomal.
	/// 일반 중앙 팝업
	/// </summary>	
	Nomal = 0,
	
	/// <summary>
	/// The bottom up.
	/// 슬라이딩 하단 팝업
	/// </summary>
	BottomUp
}
