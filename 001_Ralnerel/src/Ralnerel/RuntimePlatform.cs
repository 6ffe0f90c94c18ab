namespace Ralnerel {
	
	/// <summary>
	/// Ralnerel runtime platform.
	/// iOS & Android 플랫폼 구분을 위해서 정의
	/// </summary>
	public struct RuntimePlatform {
		public const string ANDROID = "android";
		public const string IOS = "ios";
	}
}
