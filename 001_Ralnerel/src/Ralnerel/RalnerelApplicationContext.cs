using UnityEngine;
using Ralnerel.PluginModule;

namespace Ralnerel {

	/// <summary>
	/// Ralnerel application context.
	/// 앱 전체에서 하나만 쓰는 컨텍스트: 계정 관리, 서비스 환경, 네이티브 플러그인.
	/// </summary>
	public class RalnerelApplicationContext {
		private static RalnerelApplicationContext context;

		private RalnerelAccountManager accountManager = new RalnerelAccountManager();
		private RalnerelServiceEnvironments serviceEnvironments = new RalnerelServiceEnvironments();

		public readonly NativePlugin native = new NativePlugin();

		public static void Init() {
			if (context == null) {
				context = new RalnerelApplicationContext();
			}
		}

		public static RalnerelApplicationContext GetConext() {
			Init();
			return context;
		}

		public static void AppQuit() {
			Application.Quit();
		}

		public RalnerelAccountManager GetAccountManager() {
			return accountManager;
		}

		public RalnerelServiceEnvironments GetServiceEnvironments() {
			return serviceEnvironments;
		}
	}
}
