using System;
using UnityEngine;

/// <summary>
/// Type popup bundle setup.
/// 제목 팝업 생성 타입 구분자
/// </summary>
public enum TypePopupBundleSetup
{
	/// <summary>
	/// The page modal.
	/// 페이지 모달
	/// </summary>
	PageModal,
	
	/// <summary>
	/// The popup.
	/// 공용 팝업
	/// </summary>
	Popup,
	
	/// <summary>
	/// The toast.
	/// 토스트 팝업
	/// </summary>
	Toast
}
