using System;
using System.Collections.Generic;
using System.Reflection;
using Program.Tests.PlatformFlows.StartUp;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Program.Tests.PlatformFlows.SignUpProfilesAndShop
{
	/// <summary>The splash-scene platform of StartUp.Start, plus what the sign-up, profile and shop tests look up: the
	/// Ralnerel popup manager, the quests controller and the promotion-notice check among the platform's managers, the
	/// quick popups' member-join and password-reissue views, the old PopupManager's bundles of Prefabs/PageModal,
	/// Prefabs/Popup and Prefabs/Toast views and the built-in tables.</summary>
	static class Stage
	{
		public static GameObject Platform()
		{
			PageModalController.Clear();
			GameObject root = Start.Platform(false, Managers);
			root.AddComponent<ProgressIndicatorController>();
			QuickPopupManager quick = PritevioPlatform.GetQuickPopupManager();
			quick.MemberJoin = View(quick.gameObject, "Prefabs/QuickPopup/MemberJoin");
			quick.reissuePassword = View(quick.gameObject, "Prefabs/QuickPopup/ReissuePassword");
			return root;
		}

		/// <summary>The managers the Host's splash tree also holds, placed before the platform wakes so that its Awake (and
		/// QuestsController's, for its model) finds them: the newer popup manager with its controllers on blank children
		/// named as its serialized fields (as the scene fills them), the quests controller with its model, the
		/// promotion-notice check, and the popup animation on the UI root.</summary>
		static void Managers(GameObject root)
		{
			RalnerelPopupManager popups = Child(root, "RalnerelPopupManager").AddComponent<RalnerelPopupManager>();
			foreach (FieldInfo f in typeof(RalnerelPopupManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				if (f.IsDefined(typeof(SerializeField), false))
				{
					Behaviour controller = (Behaviour)Child(popups.gameObject, f.Name).AddComponent(f.FieldType);
					controller.enabled = false;
					f.SetValue(popups, controller);
				}
			GameObject quests = Child(root, "QuestsController");
			quests.AddComponent<QuestsController>();
			quests.AddComponent<QuestModel>();
			Child(root, "CheckOpenPromotionNotice").AddComponent<CheckOpenPromotionNotice>();
			root.transform.Find("UIRoot").gameObject.AddComponent<PopupAnimationController>();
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

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		/// <summary>Loads the main scene with what the page modals look up: the scene's linker and promotion controller with
		/// its two views.</summary>
		public static void MainScene()
		{
			Application.LoadLevel("Obbevo_Main_Scene");
			EngineLoop.RunFrames(1);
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
