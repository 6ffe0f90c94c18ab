using System;
using System.Collections.Generic;
using Program.Tests.Platform;
using UnityEngine;

namespace Program.Tests.PlatformFlows.StartUp
{
	/// <summary>The splash scene as the app starts it: the persistent PritevioPlatform with the managers the start-up,
	/// account, profile, shop and licence flows look up, the quick popups from their views, the global UI camera and,
	/// when asked, the splash root (OBBEVOSplashSceneMain + PatchBundleResourceLoader).</summary>
	static class Start
	{
		/// <param name="children">Adds more of the splash tree under the platform object before it wakes, so that
		/// PritevioPlatform.Awake finds them as it finds the rest.</param>
		public static GameObject Platform(bool splash = false, Action<GameObject> children = null)
		{
			SystemGlobal.offlineMode = false;
			PlayerPrefs.SetString("RalnerelServiceLanguage", "en");
			PlayerPrefs.SetString("RalnerelServiceCountry", "us");
			GameObject root = new GameObject("PritevioPlatform");
			root.SetActive(false);

			Child(root, "AppManager", typeof(AppManager), typeof(LocalSessionController), typeof(PlatformDateTime));
			GameObject offlineTemplate = new GameObject("OfflineModeController");
			offlineTemplate.SetActive(false);
			offlineTemplate.AddComponent<OfflineModeController>();
			Child(root, "ApiRequestController", typeof(ApiRequestController)).GetComponent<ApiRequestController>().offlineControllerPref = offlineTemplate;
			offlineTemplate.transform.parent = root.transform;

			GameObject account = Child(root, "AccountManager", typeof(AccountManager), typeof(AccountController), typeof(PointManager));
			Child(account, "ProfileManager", typeof(ProfileManager), typeof(ProfileController), typeof(PlayHistoryManager));
			Child(root, "PopupManager", typeof(PopupManager), typeof(PopupController), typeof(PopupPageController), typeof(UsefulAlertPopup));
			Child(root, "LocalizeManager", typeof(LocalizeManager));
			Child(root, "TableDataManager", typeof(TableDataManager));
			QuickPopupManager quick = Child(root, "QuickPopupManager", typeof(QuickPopupManager)).GetComponent<QuickPopupManager>();
			Child(root, "FlowController", typeof(FlowController), typeof(OptionalXmlFlow), typeof(AppPushAgreeFlow));
			Child(root, "BuyManager", typeof(BuyManager), typeof(BuyHistoryController), typeof(BuyProductController));
			Child(root, "PermissionManager", typeof(PermissionManager), typeof(PermissionController));
			GameObject uiCamera = Child(Child(root, "UIRoot", typeof(UIRoot)), "UICamera", typeof(Camera), typeof(UICamera), typeof(PlatformUiCamera));
			uiCamera.GetComponent<PlatformUiCamera>().typeGlobalValue = true;
			if (children != null)
				children(root);

			root.AddComponent<PritevioPlatform>();
			root.SetActive(true);
			quick.UsageAgreement = View(quick.gameObject, "Prefabs/QuickPopup/UsageAgreement");
			quick.UsageAgreementPushAllow = View(quick.gameObject, "Prefabs/QuickPopup/UsageAgreementPushAllow");
			if (splash)
				new GameObject("OBBEVOSplashScene").AddComponent<PatchBundleResourceLoader>().gameObject.AddComponent<OBBEVOSplashSceneMain>();
			EngineLoop.RunFrames(1);
			return root;
		}

		static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			foreach (Type c in components)
				go.AddComponent(c);
			return go;
		}

		static GameObject View(GameObject parent, string path)
		{
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
			go.SetActive(false);
			go.transform.parent = parent.transform;
			return go;
		}

		public static void Click(GameObject go)
		{
			UICamera.Notify(go, "OnPress", true);
			UICamera.Notify(go, "OnPress", false);
			UICamera.Notify(go, "OnClick", null);
		}

		/// <summary>A screen of the app from its view, shown in the scene.</summary>
		public static GameObject Screen(string path)
		{
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
			go.transform.parent = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
			EngineLoop.RunFrames(1);
			return go;
		}

		/// <summary>Types into the UIInput of the named child and submits it.</summary>
		public static void Type(GameObject screen, string input, string text)
		{
			UIInput field = screen.transform.Find(input).GetComponent<UIInput>();
			field.value = text;
			field.Submit();
		}

		public static void Click(GameObject screen, string button)
		{
			Click(screen.transform.Find(button).gameObject);
		}

		/// <summary>Runs the loop until the flag is set (at most 30 seconds of frames).</summary>
		public static void RunUntil(Func<bool> done)
		{
			for (int i = 0; i < 900 && !done(); i++)
				EngineLoop.RunFrames(1);
		}

		public static AlertPopup Alert()
		{
			return (AlertPopup)UnityEngine.Object.FindObjectOfType(typeof(AlertPopup));
		}
	}

	/// <summary>A TestBackend that also keeps every request it got (path and form), in order.</summary>
	sealed class Server : IDisposable
	{
		readonly TestBackend backend;
		readonly List<KeyValuePair<string, Dictionary<string, string>>> requests = new List<KeyValuePair<string, Dictionary<string, string>>>();

		public Server(Func<string, Dictionary<string, string>, string> answer)
		{
			backend = new TestBackend((path, form) =>
			{
				lock (requests)
					requests.Add(new KeyValuePair<string, Dictionary<string, string>>(path, form));
				return answer(path, form);
			});
		}

		public List<string> Paths
		{
			get { lock (requests) return requests.ConvertAll(r => r.Key); }
		}

		/// <summary>The form of the last request to that path (null when there was none).</summary>
		public Dictionary<string, string> Form(string path)
		{
			lock (requests)
				return requests.FindLast(r => r.Key == path).Value;
		}

		public void Dispose()
		{
			backend.Dispose();
		}
	}
}
