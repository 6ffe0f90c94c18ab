/*
 * Defines lower-case two-letter locale codes as string constants in the Ralnerel namespace. KR, EN
 * and TW have the same values as in Ralnerel.BuildType.
 */
namespace Ralnerel {
	
	/// <summary>
	/// Ralnerel locale.
	/// 다국어 빌드 구분을 위해서 정의
	/// </summary>
	public struct Locale {
		public const string KR = "kr";
		public const string EN = "en";
		public const string TW = "tw";
		public const string JP = "jp";
		public const string HK = "hk";
		public const string CN = "cn";
		public const string IN = "in";
		public const string ID = "id";
		public const string VN = "vn";
		public const string MY = "my";
		public const string TH = "th";
		public const string PH = "ph";
		public const string SG = "sg";
	}	
}
