using UnityEngine;

/// <summary>
/// Profile data component.
/// 프로필 데이터 연동 컴포넌트 구분
/// </summary>
public enum profileDataComponentType{
	/// <summary>
	/// The parent menu.
	/// 정보 및 설정 메뉴
	/// </summary>
	parentMenu,
	/// <summary>
	/// The top bar.
	/// </summary>
	topBar,
	/// <summary>
	/// The current select profile.
	/// </summary>
	currentSelectProfile
}
