/*
 * Holds one constant, the keychain access group string used for the account.
 */
using UnityEngine;

namespace Ralnerel {
	public struct RalnerelAccountKeychainAccessGroup {
		public const string ACCESS_GROUP = "YOUR_TEAM_ID.com.example.account";
	}
}
