using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Program.Tests.PlatformFlows.Managers
{
	/// <summary>The persistent PritevioPlatform object with all the managers the splash scene holds (as the Host builds it),
	/// its UI camera, the page-modal/popup/toast controllers, and the old popup bundle holding the Prefabs/Popup views.</summary>
	static class Platform
	{
		static readonly string[] Tree =
		{
			"AppManager AppManager,LocalSessionController,ActionLogController,PlatformDateTime,ObbevoPreference",
			"ContentResourceController ContentResourceController,MyDownLoadContent,CutSceneManager",
			"ApiRequestController ApiRequestController",
			"AccountManager AccountManager,AccountController,PointManager",
			"AccountManager/ProfileManager ProfileManager,ProfileController,PlayHistoryManager,PlayHistoryOffline,RecommendPlayEpisode",
			"SceneManager SceneManager,ScenePageController,SceneController",
			"PopupManager PopupManager,PopupController,PopupPageController,UsefulAlertPopup",
			"RalnerelPopupManager RalnerelPopupManager",
			"RalnerelPopupManager/Popup RalnerelPopupController",
			"RalnerelPopupManager/PageModal RalnerelPageModalController",
			"RalnerelPopupManager/Toast RalnerelToastController",
			"RalnerelPopupManager/Alert RalnerelAlertController",
			"LocalizeManager LocalizeManager",
			"TableDataManager TableDataManager",
			"QuickPopupManager QuickPopupManager",
			"QuestsController QuestsController,QuestModel",
			"PageSelector PageSelector,ReportPageHistoryController",
			"ReportManager ReportManager,ReportController",
			"CheckOpenPromotionNotice CheckOpenPromotionNotice",
			"FlowController FlowController,OptionalXmlFlow,AppPushAgreeFlow",
			"CouponManager CouponManager",
			"BuyManager BuyManager,BuyHistoryController,BuyProductController",
			"PermissionManager PermissionManager,PermissionController",
			"UIRoot UIRoot,PopupAnimationController",
			"UIRoot/UICamera Camera,UICamera,PlatformUiCamera",
		};

		public static GameObject Build(params string[] popups)
		{
			SystemGlobal.offlineMode = false;
			GameObject root = new GameObject("PritevioPlatform");
			root.SetActive(false);
			foreach (string line in Tree)
			{
				string[] parts = line.Split(' ');
				int slash = parts[0].LastIndexOf('/');
				Transform parent = slash < 0 ? root.transform : root.transform.Find(parts[0].Substring(0, slash));
				GameObject go = new GameObject(parts[0].Substring(slash + 1));
				go.transform.parent = parent;
				foreach (string c in parts[1].Split(','))
					go.AddComponent(c);
			}
			Transform ral = root.transform.Find("RalnerelPopupManager");
			RalnerelPopupManager manager = ral.GetComponent<RalnerelPopupManager>();
			Set(manager, "ralnerelPopupController", ral.Find("Popup").GetComponent<RalnerelPopupController>());
			Set(manager, "ralnerelPageModalController", ral.Find("PageModal").GetComponent<RalnerelPageModalController>());
			Set(manager, "ralnerelToastController", ral.Find("Toast").GetComponent<RalnerelToastController>());
			Set(manager, "ralnerelAlertController", ral.Find("Alert").GetComponent<RalnerelAlertController>());
			root.transform.Find("UIRoot/UICamera").GetComponent<PlatformUiCamera>().typeGlobalValue = true;
			Wire(root);
			root.AddComponent<PritevioPlatform>();
			root.SetActive(true);
			EngineLoop.RunFrames(1);

			if (popups.Length > 0)
				Bundle(TypePopupBundleSetup.Popup, "Popup", popups);
			return root;
		}

		/// <summary>The old PopupManager registers the screens that are children of a PopupBundleSetup object (views of
		/// Resources/Prefabs/&lt;folder&gt;); returns the bundle object.</summary>
		public static GameObject Bundle(TypePopupBundleSetup type, string folder, params string[] names)
		{
			GameObject bundle = new GameObject(folder + "Bundle");
			bundle.SetActive(false);
			bundle.transform.parent = GameObject.Find("PritevioPlatform").transform.Find("UIRoot");
			PopupBundleSetup setup = bundle.AddComponent<PopupBundleSetup>();
			setup.typePopupBundleSetup = type;
			setup.inputBlockCollider = (GameObject)Resources.Load("Prefabs/InputBlock");
			setup.parentGob = bundle.transform.parent.gameObject;
			foreach (string name in names)
			{
				GameObject view = (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + folder + "/" + name));
				view.name = name;
				view.transform.parent = bundle.transform;
			}
			bundle.SetActive(true);
			EngineLoop.RunFrames(1);
			return bundle;
		}

		/// <summary>Loads the main scene with the promotion controller (and its two views) that every page modal looks up.</summary>
		public static void MainScene()
		{
			Application.LoadLevel("Obbevo_Main_Scene");
			EngineLoop.RunFrames(1);
			new GameObject("Linker").AddComponent<Linker>();
			GameObject go = new GameObject("PromotionController");
			go.SetActive(false);
			PromotionController promotion = go.AddComponent<PromotionController>();
			promotion.popupPromotion = View<PopupPromotion>("Popup_Promotion", go);
			promotion.popupPromotionNotice = View<PopupPromotionNotice>("Popup_PromotionNotice", go);
			go.SetActive(true);
			EngineLoop.RunFrames(1);
		}

		static T View<T>(string name, GameObject parent) where T : Component
		{
			GameObject view = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Popup/" + name));
			view.transform.parent = parent.transform;
			return view.GetComponent<T>();
		}

		/// <summary>The built-in text bundle bound as the splash does it, and the tables parsed from it (offline: the local product table).</summary>
		public static void Tables()
		{
			WWW www = WWW.LoadFromCacheOrDownload("jar:file://" + Application.dataPath + "!/assets/Android/text_patch_res_30.unity3d", 0);
			RunUntil(() => www.isDone);
			new Pritevio.Obbevo.Resource().SetBundleResource(new Dictionary<string, AssetBundle> { { Pritevio.Obbevo.Resource.ResID.TEXT, www.assetBundle } });
			Environment.SetEnvironmentVariable("UNITY_REACHABILITY", "NotReachable");
			try { PritevioPlatform.GetTableData().Parsing(); }
			finally { Environment.SetEnvironmentVariable("UNITY_REACHABILITY", null); }
		}

		/// <summary>What the scene wires: an unset component reference of a manager points at the one on its own object or below.</summary>
		static void Wire(GameObject root)
		{
			foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
				foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (typeof(Component).IsAssignableFrom(f.FieldType) && f.GetValue(mb) == null)
					{
						Component near = mb.GetComponentInChildren(f.FieldType, true);
						if (near != null)
							f.SetValue(mb, near);
					}
		}

		static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
		}

		/// <summary>Logs in the account the requests then carry.</summary>
		public static void Login(string accountId = "acc7")
		{
			PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref("kid@mail.test", "pw", "slp", accountId, "tok7");
		}

		/// <summary>Runs the loop until the flag is set (a request is answered within a few frames).</summary>
		public static void RunUntil(Func<bool> done)
		{
			for (int i = 0; i < 300 && !done(); i++)
				EngineLoop.RunFrames(1);
		}

		/// <summary>The body text of the alert shown last, or null.</summary>
		public static string Alert()
		{
			AlertPopup alert = (AlertPopup)Object.FindObjectOfType(typeof(AlertPopup));
			return alert != null && alert.gameObject.activeInHierarchy ? alert.singleBodyTextLabel.text : null;
		}

		public static void Click(GameObject go)
		{
			UICamera.Notify(go, "OnPress", true);
			UICamera.Notify(go, "OnPress", false);
			UICamera.Notify(go, "OnClick", null);
		}
	}

	/// <summary>Records the requests the backend stand-in receives.</summary>
	sealed class Requests
	{
		public readonly List<KeyValuePair<string, Dictionary<string, string>>> List = new List<KeyValuePair<string, Dictionary<string, string>>>();

		public Func<string, Dictionary<string, string>, string> Recording(Func<string, Dictionary<string, string>, string> answer)
		{
			return (path, form) =>
			{
				lock (List)
					List.Add(new KeyValuePair<string, Dictionary<string, string>>(path, form));
				return answer(path, form);
			};
		}

		public List<string> Paths()
		{
			lock (List)
				return List.ConvertAll(p => p.Key);
		}

		public Dictionary<string, string> Last(string path)
		{
			lock (List)
				return List.FindLast(p => p.Key == path).Value;
		}
	}
}
