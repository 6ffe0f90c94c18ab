using System;
using System.Collections.Generic;
using System.Reflection;
using Program.Tests.PlatformJobs.Jobs01to29;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Program.Tests.PlatformJobs.Jobs13to26
{
	/// <summary>The splash-scene platform of Jobs01to29.Start, plus what the sign-up, profile and shop jobs look up: the
	/// quick popups' member-join and password-reissue views, the old PopupManager's bundles of Prefabs/PageModal,
	/// Prefabs/Popup and Prefabs/Toast views, the Ralnerel popup manager and the built-in tables.</summary>
	static class Stage
	{
		public static GameObject Platform()
		{
			PageModalController.Clear();
			GameObject root = Start.Platform();
			root.AddComponent<ProgressIndicatorController>();
			Object.FindObjectOfType<UIRoot>().gameObject.AddComponent<PopupAnimationController>();
			QuickPopupManager quick = PritevioPlatform.GetQuickPopupManager();
			quick.MemberJoin = View(quick.gameObject, "Prefabs/QuickPopup/MemberJoin");
			quick.reissuePassword = View(quick.gameObject, "Prefabs/QuickPopup/ReissuePassword");
			return root;
		}

		static GameObject View(GameObject parent, string path)
		{
			GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
			go.SetActive(false);
			go.transform.parent = parent.transform;
			return go;
		}

		/// <summary>The old PopupManager registers the screens that are children of a PopupBundleSetup object under the UI
		/// root, named as the code asks for them (a file name has '_' for a space).</summary>
		public static void Bundle(TypePopupBundleSetup type, string folder, params string[] names)
		{
			GameObject bundle = new GameObject(folder + "Bundle");
			bundle.SetActive(false);
			bundle.transform.parent = Object.FindObjectOfType<UIRoot>().transform;
			PopupBundleSetup setup = bundle.AddComponent<PopupBundleSetup>();
			setup.typePopupBundleSetup = type;
			setup.inputBlockCollider = (GameObject)Resources.Load("Prefabs/InputBlock");
			setup.parentGob = bundle.transform.parent.gameObject;
			foreach (string name in names)
			{
				GameObject view = (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + folder + "/" + name.Replace(' ', '_')));
				view.name = name;
				view.transform.parent = bundle.transform;
			}
			bundle.SetActive(true);
			EngineLoop.RunFrames(1);
		}

		/// <summary>The newer popup manager with its popup and toast controllers, as PritevioPlatform.Awake finds it among its children.</summary>
		public static void RalnerelPopups()
		{
			RalnerelPopupManager popups = Manager<RalnerelPopupManager>("ralnerelPopupManager");
			Set(popups, "ralnerelPopupController", Child(popups.gameObject, "Popup").AddComponent<RalnerelPopupController>());
			Set(popups, "ralnerelToastController", Child(popups.gameObject, "Toast").AddComponent<RalnerelToastController>());
		}

		/// <summary>A manager child of the platform object, known to PritevioPlatform's getter as Awake would have found it.</summary>
		public static T Manager<T>(string staticField) where T : Component
		{
			T manager = Child(GameObject.Find("PritevioPlatform"), typeof(T).Name).AddComponent<T>();
			typeof(PritevioPlatform).GetField(staticField, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, manager);
			return manager;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>Loads the main scene with what the page modals look up: the platform's promotion-notice check, and the
		/// scene's linker and promotion controller with its two views.</summary>
		public static void MainScene()
		{
			Application.LoadLevel("Obbevo_Main_Scene");
			EngineLoop.RunFrames(1);
			Manager<CheckOpenPromotionNotice>("checkOpenPromotionNotice");
			new GameObject("Linker").AddComponent<Linker>();
			GameObject go = new GameObject("PromotionController");
			go.SetActive(false);
			PromotionController promotion = go.AddComponent<PromotionController>();
			promotion.popupPromotion = View(go, "Prefabs/Popup/Popup_Promotion").GetComponent<PopupPromotion>();
			promotion.popupPromotionNotice = View(go, "Prefabs/Popup/Popup_PromotionNotice").GetComponent<PopupPromotionNotice>();
			go.SetActive(true);
			EngineLoop.RunFrames(1);
		}

		/// <summary>The built-in text bundle bound as the splash does it, and the tables parsed from it offline (local product table).</summary>
		public static void Tables()
		{
			WWW www = WWW.LoadFromCacheOrDownload("jar:file://" + Application.dataPath + "!/assets/Android/text_patch_res_30.unity3d", 0);
			Start.RunUntil(() => www.isDone);
			new Pritevio.Obbevo.Resource().SetBundleResource(new Dictionary<string, AssetBundle> { { Pritevio.Obbevo.Resource.ResID.TEXT, www.assetBundle } });
			Environment.SetEnvironmentVariable("UNITY_REACHABILITY", "NotReachable");
			try { PritevioPlatform.GetTableData().Parsing(); }
			finally { Environment.SetEnvironmentVariable("UNITY_REACHABILITY", null); }
		}

		/// <summary>The body text of the alert on screen, or null.</summary>
		public static string AlertText()
		{
			AlertPopup alert = Start.Alert();
			return alert != null && alert.gameObject.activeInHierarchy ? alert.singleBodyTextLabel.text : null;
		}

		public static void AlertButton(string button)
		{
			Start.Click(Start.Alert().gameObject, button);
		}
	}
}
