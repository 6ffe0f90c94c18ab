using UnityEngine;

namespace Ralnerel {

	/// <summary>
	/// Ralnerel account manager.
	/// 기기에 저장된 최근 사용 계정 관리 (EncryptedPlayerPrefs)
	/// </summary>
	public class RalnerelAccountManager {
		private const string KEY_ID = "RalnerelRecentlyUsedAccountId";
		private const string KEY_PASSWORD = "RalnerelRecentlyUsedAccountPassword";

		/// <summary>
		/// The account last used on this device; its id is empty when there is none.
		/// </summary>
		public RalnerelAccount GetRecentlyUsedAccount() {
			return new RalnerelAccount(EncryptedPlayerPrefs.GetString(KEY_ID, string.Empty), EncryptedPlayerPrefs.GetString(KEY_PASSWORD, string.Empty));
		}

		public void RemoveRalnerelAccount(string id) {
			if (string.IsNullOrEmpty(id) || GetRecentlyUsedAccount().id != id) {
				return;
			}
			EncryptedPlayerPrefs.SetString(KEY_ID, string.Empty);
			EncryptedPlayerPrefs.SetString(KEY_PASSWORD, string.Empty);
		}

		public void ChangeRalnerelPassword(string id, string newPassword) {
			if (string.IsNullOrEmpty(id) || GetRecentlyUsedAccount().id != id) {
				return;
			}
			EncryptedPlayerPrefs.SetString(KEY_PASSWORD, newPassword);
		}

		public string GetUDID() {
			return SystemInfo.deviceUniqueIdentifier;
		}
	}
}
