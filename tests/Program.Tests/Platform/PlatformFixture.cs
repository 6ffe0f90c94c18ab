using System;
using UnityEngine;

namespace Program.Tests.Platform
{
	/// <summary>The persistent PritevioPlatform object with the children the tested classes look up (as the splash scene holds them).</summary>
	static class PlatformFixture
	{
		public static GameObject Build()
		{
			SystemGlobal.offlineMode = false;
			GameObject root = new GameObject("PritevioPlatform");
			root.SetActive(false);

			GameObject app = Child(root, "AppManager", typeof(AppManager));
			Child(app, "LocalSessionController", typeof(LocalSessionController));
			Child(app, "PlatformDateTime", typeof(PlatformDateTime));

			GameObject offlineTemplate = new GameObject("OfflineModeController");
			offlineTemplate.SetActive(false);
			offlineTemplate.AddComponent<OfflineModeController>();
			Child(root, "ApiRequestController", typeof(ApiRequestController)).GetComponent<ApiRequestController>().offlineControllerPref = offlineTemplate;
			offlineTemplate.transform.parent = root.transform;

			GameObject account = Child(root, "AccountManager", typeof(AccountManager));
			Child(account, "AccountController", typeof(AccountController));
			Child(Child(account, "ProfileManager", typeof(ProfileManager)), "PlayHistoryManager", typeof(PlayHistoryManager));
			Child(account, "PointManager", typeof(PointManager));

			Child(Child(root, "PopupManager", typeof(PopupManager)), "UsefulAlertPopup", typeof(UsefulAlertPopup));
			Child(root, "LocalizeManager", typeof(LocalizeManager));
			Child(root, "TableDataManager", typeof(TableDataManager));
			Child(Child(root, "BuyManager", typeof(BuyManager)), "BuyProductController", typeof(BuyProductController));
			Child(Child(root, "PermissionManager", typeof(PermissionManager)), "PermissionController", typeof(PermissionController));

			root.AddComponent<PritevioPlatform>();
			root.SetActive(true);
			EngineLoop.RunFrames(1);
			return root;
		}

		static GameObject Child(GameObject parent, string name, Type component)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.AddComponent(component);
			return go;
		}

		/// <summary>Runs the loop until the flag is set (a request is answered within a few frames).</summary>
		public static void RunUntil(Func<bool> done)
		{
			for (int i = 0; i < 300 && !done(); i++)
				EngineLoop.RunFrames(1);
		}
	}
}
