/// <summary>
/// Page modal types.
/// 페이지 모달 타입 구분용 enum class
/// NGUI 레이어 u 상, 하단 바 z값 설정에 따라 개방 페이지 닫힘 버튼 영역이 영향 받아서 분리
/// </summary>
public enum PageModalType {
	/// <summary>
	/// The full screen.
	/// </summary>
	FullScreen = 0,
	
	/// <summary>
	/// The half screen.
	/// </summary>
	HalfScreen
}
