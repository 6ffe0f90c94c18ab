using System;
using UnityEngine;

namespace Ralnerel {

	/// <summary>
	/// Ralnerel service environments.
	/// 서비스 환경 (언어, 국가, 빌드 타입, 플랫폼, 타임존).
	/// Language, country and build type are the settings kept in PlayerPrefs under the keys below;
	/// when one is not set it follows the device language (Application.systemLanguage).
	/// </summary>
	public class RalnerelServiceEnvironments {
		public const string KEY_LANGUAGE = "RalnerelServiceLanguage";
		public const string KEY_COUNTRY = "RalnerelServiceCountry";
		public const string KEY_BUILD_TYPE = "RalnerelServiceBuildType";

		public string language {
			get { return PlayerPrefs.GetString(KEY_LANGUAGE, DeviceLocale()); }
		}

		public string country {
			get { return PlayerPrefs.GetString(KEY_COUNTRY, DeviceLocale()); }
		}

		/// <summary>
		/// kr, en or tw (BuildType); a device language without its own build uses the en build.
		/// </summary>
		public string buildType {
			get {
				string locale = DeviceLocale();
				if (locale != BuildType.KR && locale != BuildType.TW) {
					locale = BuildType.EN;
				}
				return PlayerPrefs.GetString(KEY_BUILD_TYPE, locale);
			}
		}

		public string runtimePlatform {
			get {
				if (Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer) {
					return RuntimePlatform.IOS;
				}
				return RuntimePlatform.ANDROID;
			}
		}

		public string GetTimezoneName() {
			return TimeZoneInfo.Local.Id;
		}

		private static string DeviceLocale() {
			switch (Application.systemLanguage) {
			case SystemLanguage.Korean: return Locale.KR;
			case SystemLanguage.ChineseTraditional: return Locale.TW;
			case SystemLanguage.ChineseSimplified: return Locale.CN;
			case SystemLanguage.Chinese: return Locale.CN;
			case SystemLanguage.Japanese: return Locale.JP;
			case SystemLanguage.Indonesian: return Locale.ID;
			case SystemLanguage.Vietnamese: return Locale.VN;
			case SystemLanguage.Thai: return Locale.TH;
			default: return Locale.EN;
			}
		}
	}
}
