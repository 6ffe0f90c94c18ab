using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Program.Tests.PlatformFlows.MainScene
{
	using Platform = Program.Tests.PlatformFlows.Managers.Platform;

	/// <summary>Tests that load the main scene: the scene loader this stage sets is dropped after each test.</summary>
	public abstract class MainSceneTest : EngineTest, IDisposable
	{
		void IDisposable.Dispose()
		{
			EngineLoop.SceneLoader = null;
			SystemGlobal.firstMainLanding = true;
			Dispose();
		}
	}

	/// <summary>The splash tree (Managers.Platform, with the parts the Host's splash table adds that the main scene
	/// uses) and a loader that builds Obbevo_Main_Scene as the Host's scene table does: the same views, cells and roots.</summary>
	static class Stage
	{
		const string Dir = "Scenes/Obbevo_Main_Scene/";

		static readonly string[] Popups = { "Popup0_Change_Password", "Popup0_KidsLock", "Popup0_Leave", "Popup1_LearningObjective_Step",
			"Popup2_LearningObjective_Ep", "PopupCommingSoon", "Popup_AttendanceGift", "Popup_LeadPayment", "Popup_LearningObjective",
			"Popup_LoginInfo", "Popup_PromoJoin", "Popup_TargetStepPage", "Popup_WebViewEventPopup", "Toast_InputBox_Gender",
			"Toast_InputBox_StudyTime", "Toast_Input_ProfileBirthSelectScroll" };
		static readonly string[] Toasts = { "Popup0 ToastMessagePopup", "Popup1 ToastMessageUserEmailPopup", "Popup3 ToastGatekeeper" };
		static readonly string[] PageModals = { "PageModal_AppPushAgree", "PageModal_Mission", "PageModal_ModalAttendance",
			"PageModal_Option", "PageModal_Parent", "PageModal_Profile_Select", "PageModal_Shop", "Popup0_Login_EmailLogin_Form",
			"Popup0_Login_Main", "Popup0_Login_MemberJoin", "Popup0_Login_MemberLogin", "Popup0_Profile_Child_Create",
			"Popup0_Profile_Child_Modify", "Popup1_Login_Form" };

		/// <summary>The splash tree with its tables; with <paramref name="flows"/> the main scene also holds MainSceneStart,
		/// which runs the main-scene flows on landing.</summary>
		public static GameObject Build(bool flows = false)
		{
			GameObject root = Platform.Build();
			Platform.Tables();
			root.transform.Find("UIRoot/UICamera").gameObject.AddComponent<TouchEffect>();
			QuickPopupManager quick = PritevioPlatform.GetQuickPopupManager();
			quick.PopupNextPlay = new GameObject("PopupNextPlay");
			quick.PopupNextPlay.SetActive(false);
			quick.PopupNextPlay.transform.parent = quick.transform;
			Blanks(quick.PopupNextPlay.AddComponent<PopupNextPlay>());
			GameObject iMenu = new GameObject("iMenuObj");
			iMenu.transform.parent = PritevioPlatform.GetContentResourceController().transform;
			PritevioPlatform.GetContentResourceController().iMenuObj = iMenu;
			EngineLoop.SceneLoader = name =>
			{
				if (name == "Obbevo_Main_Scene")
					MainScene(flows);
			};
			return root;
		}

		/// <summary>Loads the main scene (as the account-info flow does) and lets it wake.</summary>
		public static MainController Land()
		{
			Application.LoadLevel("Obbevo_Main_Scene");
			EngineLoop.RunFrames(3);
			return (MainController)Object.FindObjectOfType(typeof(MainController));
		}

		static void MainScene(bool flows)
		{
			List<GameObject> roots = new List<GameObject>();
			GameObject camera = Root("MainCamera", roots);
			camera.AddComponent<Camera>();
			camera.tag = "MainCamera";
			roots.Add(Place(Dir + "Linker", null));
			GameObject ui = Root("UIRoot", roots);
			ui.AddComponent<UIRoot>();
			foreach (string view in new[] { "MainBackground", "header_hud", "HeartActionController", "StrongActionController", "PromotionController", "MainController", "PopupUI" })
				Place(Dir + view, ui.transform);
			Views(ui.transform.Find("PopupUI/Popup"), "Popup", Popups);
			Views(ui.transform.Find("PopupUI/Toast"), "Toast", Toasts);
			Views(ui.transform.Find("PopupUI/PageModal"), "PageModal", PageModals);
			MainController main = ui.GetComponentInChildren<MainController>(true);
			Transform levels = main.transform.Find("LevelViewController");
			for (int v = 0; v < 6; v++)
				for (int c = 0; c < 4; c++)
					Cell(levels.Find("LevelView" + v + "/ScrollView/Wrap"), "Step" + c, "StepCell", main);
			Transform episodes = levels.Find("EpisodeViewController");
			EpisodeView[] cells = new EpisodeView[4];
			for (int c = 0; c < 4; c++)
				cells[c] = Cell(episodes, "Episode" + c, "EpisodeCell", main).GetComponent<EpisodeView>();
			episodes.GetComponent<EpisodeViewController>().episodeViewArray = cells;
			if (flows)
				Root("PlatformMainSceneController", roots).AddComponent<MainSceneStart>();
			EngineLoop.EnterScene(roots.ToArray());
		}

		static GameObject Root(string name, List<GameObject> roots)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			roots.Add(go);
			return go;
		}

		/// <summary>An instance of a view, asleep until the scene enters.</summary>
		static GameObject Place(string path, Transform parent, string name = null)
		{
			GameObject prefab = (GameObject)Resources.Load(path, typeof(GameObject));
			bool wakes = prefab.activeSelf && parent == null;
			if (wakes)
				prefab.SetActive(false);
			GameObject go = (GameObject)Object.Instantiate(prefab, parent);
			if (wakes)
				prefab.SetActive(true);
			go.name = name ?? path.Substring(path.LastIndexOf('/') + 1);
			return go;
		}

		/// <summary>As the Host fills a made object: each unset view field gets a blank child holding that component.</summary>
		static void Blanks(MonoBehaviour mb)
		{
			foreach (System.Reflection.FieldInfo f in mb.GetType().GetFields())
				if (f.GetValue(mb) == null && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)))
				{
					GameObject child = new GameObject(f.Name);
					child.transform.parent = mb.transform;
					f.SetValue(mb, f.FieldType == typeof(GameObject) ? child : child.AddComponent(f.FieldType));
				}
		}

		static void Views(Transform bundle, string folder, string[] names)
		{
			foreach (string name in names)
				Place("Prefabs/" + folder + "/" + name.Replace(' ', '_'), bundle, name);
		}

		static GameObject Cell(Transform parent, string name, string view, MainController main)
		{
			GameObject cell = Place(Dir + view, parent, name);
			cell.GetComponent<UIButton>().onClick[0].target = main;
			return cell;
		}
	}
}
