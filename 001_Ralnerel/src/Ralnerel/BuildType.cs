namespace Ralnerel {

	/// <summary>
	/// Ralnerel build type.
	/// 빌드 타입 구분을 위해서 정의
	/// </summary>
	public struct BuildType {
		public const string KR = "kr";
		public const string EN = "en";
		public const string TW = "tw";
	}

}
