namespace Ralnerel {

	/// <summary>
	/// Ralnerel account.
	/// 기기에 남아 있는 계정 (id 는 이메일). An empty id means no account.
	/// </summary>
	public class RalnerelAccount {
		public string id;
		public string password;

		public RalnerelAccount(string id, string password) {
			this.id = id;
			this.password = password;
		}
	}
}
