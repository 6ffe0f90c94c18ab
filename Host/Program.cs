// The start: does what the Unity player does for these scripts and no more. It builds the objects the scenes and the
// PritevioPlatform prefab hold (scenes are not written), runs the stand-in's player loop, and reads commands from a
// file and stdin so that a person can drive the app (see README, "Start").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

static class Host
{
	// The objects of each scene, as host commands: the classes the scene and the PritevioPlatform prefab hold, and for
	// a scene loaded by name the root objects its code looks up (views placed with "res:"). Every scene also has its
	// camera. All roots are active before the first Awake, as when Unity loads a scene; they wake in this order.
	// An episode scene (episode_*, review_*) gets only its camera: its game is the content's (put together with new/set).
	// The platform parts an episode uses are called before it loads, so they stay with the platform: the AppMgr object
	// (Resources/Mgr_Episode, made by PritevioPlatform, found by tag), the option menu (ContentResourceController.iMenuObj)
	// and EpisodeSceneChangeObserver.
	static readonly Dictionary<string, string> Scenes = new Dictionary<string, string>
	{
		["OBBEVO_SplashScene"] = @"
new PritevioPlatform PritevioPlatform,ProgressIndicatorController,TapjoyLog
new PritevioPlatform/AppManager AppManager,LocalSessionController,ActionLogController,EncryptionSolveController,PlatformDateTime,ObbevoPreference
new PritevioPlatform/ContentResourceController ContentResourceController,MyDownLoadContent,CutSceneManager,EpisodeSceneChangeObserver
set PritevioPlatform/ContentResourceController ContentResourceController.pritevioAppManger null
new PritevioPlatform/ApiRequestController ApiRequestController
new PritevioPlatform/AccountManager AccountManager,AccountController,PointManager
new PritevioPlatform/AccountManager/ProfileManager ProfileManager,ProfileController,PlayHistoryManager,PlayHistoryOffline,RecommendPlayEpisode
new PritevioPlatform/SceneManager SceneManager,ScenePageController,SceneController
new PritevioPlatform/PopupManager PopupManager,PopupController,PopupPageController,UsefulAlertPopup
new PritevioPlatform/RalnerelPopupManager RalnerelPopupManager
new PritevioPlatform/LocalizeManager LocalizeManager
new PritevioPlatform/TableDataManager TableDataManager
new PritevioPlatform/QuestsController QuestsController,QuestModel
new PritevioPlatform/PageSelector PageSelector,ReportPageHistoryController
new PritevioPlatform/ReportManager ReportManager,ReportController
new PritevioPlatform/CheckOpenPromotionNotice CheckOpenPromotionNotice
new PritevioPlatform/FlowController FlowController,OptionalXmlFlow,AppPushAgreeFlow
new PritevioPlatform/CouponManager CouponManager
new PritevioPlatform/BuyManager BuyManager,BuyHistoryController,BuyProductController
new PritevioPlatform/PermissionManager PermissionManager,PermissionController
new PritevioPlatform/UIRoot UIRoot,PopupAnimationController
new PritevioPlatform/UIRoot/UICamera Camera,UICamera,PlatformUiCamera,TouchEffect
set PritevioPlatform/UIRoot/UICamera PlatformUiCamera.typeGlobalValue true
new PritevioPlatform/UIRoot/EpisodeOption res:Scenes/OBBEVO_SplashScene/EpisodeOption
active PritevioPlatform/UIRoot/EpisodeOption false
set PritevioPlatform/ContentResourceController ContentResourceController.iMenuObj @PritevioPlatform/UIRoot/EpisodeOption
new PritevioPlatform/UIRoot/QuickPopupManager QuickPopupManager
new PritevioPlatform/UIRoot/QuickPopupManager/PopupPromoObj res:Prefabs/QuickPopup/PopupPromo
new PritevioPlatform/UIRoot/QuickPopupManager/QuickJoinObj res:Prefabs/QuickPopup/QuickJoin
new PritevioPlatform/UIRoot/QuickPopupManager/QuickLoginObj QuickLogin
new PritevioPlatform/UIRoot/QuickPopupManager/RewardPromoObj res:Prefabs/QuickPopup/PopupEventTicket
new PritevioPlatform/UIRoot/QuickPopupManager/MemberJoin res:Prefabs/QuickPopup/MemberJoin
new PritevioPlatform/UIRoot/QuickPopupManager/PopupNextPlay res:Prefabs/QuickPopup/PopupNextPlay
new PritevioPlatform/UIRoot/QuickPopupManager/UsageAgreement res:Prefabs/QuickPopup/UsageAgreement
new PritevioPlatform/UIRoot/QuickPopupManager/reissuePassword res:Prefabs/QuickPopup/ReissuePassword
new PritevioPlatform/UIRoot/QuickPopupManager/UsageAgreementPushAllow res:Prefabs/QuickPopup/UsageAgreementPushAllow
active PritevioPlatform/UIRoot/QuickPopupManager/PopupPromoObj false
active PritevioPlatform/UIRoot/QuickPopupManager/QuickJoinObj false
active PritevioPlatform/UIRoot/QuickPopupManager/QuickLoginObj false
active PritevioPlatform/UIRoot/QuickPopupManager/RewardPromoObj false
active PritevioPlatform/UIRoot/QuickPopupManager/MemberJoin false
active PritevioPlatform/UIRoot/QuickPopupManager/PopupNextPlay false
active PritevioPlatform/UIRoot/QuickPopupManager/UsageAgreement false
active PritevioPlatform/UIRoot/QuickPopupManager/reissuePassword false
active PritevioPlatform/UIRoot/QuickPopupManager/UsageAgreementPushAllow false
new OBBEVOSplashScene OBBEVOSplashSceneMain,PatchBundleResourceLoader
",
		["Obbevo_Main_Scene"] = @"
new Linker res:Scenes/Obbevo_Main_Scene/Linker
new UIRoot UIRoot
new UIRoot/MainBackground res:Scenes/Obbevo_Main_Scene/MainBackground
new UIRoot/header_hud res:Scenes/Obbevo_Main_Scene/header_hud
new UIRoot/HeartActionController res:Scenes/Obbevo_Main_Scene/HeartActionController
new UIRoot/StrongActionController res:Scenes/Obbevo_Main_Scene/StrongActionController
new UIRoot/PromotionController res:Scenes/Obbevo_Main_Scene/PromotionController
new UIRoot/MainController res:Scenes/Obbevo_Main_Scene/MainController
new UIRoot/PopupUI res:Scenes/Obbevo_Main_Scene/PopupUI
" + Views("UIRoot/PopupUI/Popup", "Popup", "Popup0_Change_Password", "Popup0_KidsLock", "Popup0_Leave", "Popup1_LearningObjective_Step",
		"Popup2_LearningObjective_Ep", "PopupCommingSoon", "Popup_AttendanceGift", "Popup_LeadPayment", "Popup_LearningObjective",
		"Popup_LoginInfo", "Popup_PromoJoin", "Popup_TargetStepPage", "Popup_WebViewEventPopup", "Toast_InputBox_Gender",
		"Toast_InputBox_StudyTime", "Toast_Input_ProfileBirthSelectScroll")
	+ Views("UIRoot/PopupUI/Toast", "Toast", "Popup0 ToastMessagePopup", "Popup1 ToastMessageUserEmailPopup", "Popup3 ToastGatekeeper")
	+ Views("UIRoot/PopupUI/PageModal", "PageModal", "PageModal_AppPushAgree", "PageModal_Mission", "PageModal_ModalAttendance",
		"PageModal_Option", "PageModal_Parent", "PageModal_Profile_Select", "PageModal_Shop", "Popup0_Login_EmailLogin_Form",
		"Popup0_Login_Main", "Popup0_Login_MemberJoin", "Popup0_Login_MemberLogin", "Popup0_Profile_Child_Create",
		"Popup0_Profile_Child_Modify", "Popup1_Login_Form")
	+ Cells("UIRoot/MainController/LevelViewController/LevelView{0}/ScrollView/Wrap/Step{1}", 6, 4, "StepCell")
	+ Cells("UIRoot/MainController/LevelViewController/EpisodeViewController/Episode{1}", 1, 4, "EpisodeCell") + @"
set EpisodeViewController EpisodeViewController.episodeViewArray @Episode0;@Episode1;@Episode2;@Episode3
new PlatformMainSceneController MainSceneStart
new AppExitBackButton AppExitBackButton
",
		["OBBEVO_DownLoadScene"] = @"
new DownLoadScene res:Scenes/OBBEVO_DownLoadScene/DownLoadScene
",
	};

	/// <summary>Table lines that place the views of Resources/Prefabs/&lt;folder&gt; under a popup bundle, named as the code
	/// asks for them (a file name has '_' for a space).</summary>
	static string Views(string bundle, string folder, params string[] names)
	{
		string lines = "";
		foreach (string name in names)
			lines += "new \"" + bundle + "/" + name + "\" res:Prefabs/" + folder + "/" + name.Replace(' ', '_') + "\n";
		return lines;
	}

	/// <summary>Table lines that place a cell view at each path (format: {0} the view, {1} the cell) and aim its button at
	/// MainController, as the scene overrides its cell instances.</summary>
	static string Cells(string path, int views, int cells, string view)
	{
		string lines = "";
		for (int v = 0; v < views; v++)
			for (int c = 0; c < cells; c++)
			{
				string at = string.Format(path, v, c);
				lines += "new " + at + " res:Scenes/Obbevo_Main_Scene/" + view + "\nset " + at + " UIButton.onClick.0.target @MainController\n";
			}
		return lines;
	}

	const string SceneCamera = "new MainCamera Camera\nset MainCamera GameObject.tag MainCamera\n";
	const float StepSeconds = 0.5f; // game time run after each command
	const int BlankDepth = 1; // blanks get no blanks of their own (only empty strings, arrays, lists)

	static readonly List<GameObject> made = new List<GameObject>(); // objects the host made (found even when inactive)
	static readonly List<GameObject> pending = new List<GameObject>(); // made, inactive until the next played command
	static readonly List<GameObject> instances = new List<GameObject>(); // prefab instances placed (their fields are the view's)
	static readonly HashSet<GameObject> bare = new HashSet<GameObject>(); // made by commands: unset references stay null
	static Dictionary<string, GameObject> building; // the objects of the scene being built, by path
	static readonly HashSet<(object, FieldInfo)> unset = new HashSet<(object, FieldInfo)>(); // set to null: left unset, not filled
	static GameObject pressed; // the NGUI object held by down
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	static int Main(string[] args)
	{
		AppDomain.CurrentDomain.Load("Assembly-CSharp"); // the scripts, so that components are found by class name
		EngineLoop.SceneLoader = BuildScene;
		EngineLoop.Levels.Add("OBBEVO_SplashScene");
		Application.LoadLevel(0);
		EngineLoop.Tick();
		if (args.Length > 0)
			foreach (string line in File.ReadAllLines(args[0]))
				if (!Command(line))
					return 0;
		string input;
		while ((input = System.Console.ReadLine()) != null)
			if (!Command(input))
				break;
		return 0;
	}

	internal static void BuildScene(string name)
	{
		string text;
		Scenes.TryGetValue(name, out text);
		building = new Dictionary<string, GameObject>();
		foreach (string line in (SceneCamera + text).Split('\n'))
			Command(line, false);
		building = null;
		Activate();
	}

	/// <summary>Runs one command line; false when the host should stop.</summary>
	internal static bool Command(string line, bool echo = true)
	{
		List<string> a = Tokens(line);
		if (a.Count == 0 || a[0].StartsWith("#"))
			return true;
		if (echo && System.Console.IsInputRedirected)
			System.Console.WriteLine("> " + line.Trim());
		string cmd = a[0];
		bool editor = cmd == "new" || cmd == "set" || cmd == "active";
		if (!editor)
			Activate();
		try
		{
			switch (cmd)
			{
				case "screen": Screen(a.Count > 1 ? Find(a[1]) : null); break;
				case "click": Click(Find(a[1])); break;
				case "tap": Input.Tap(new Vector2(float.Parse(a[1], Inv), float.Parse(a[2], Inv))); break;
				case "down": Down(a); break;
				case "move": Move(Point(a, 1), a.Count > (Named(a, 1) ? 2 : 3) ? float.Parse(a[a.Count - 1], Inv) : StepSeconds); break;
				case "up": Up(); break;
				case "tilt": Input.SetAcceleration((Vector3)Value(a[1], typeof(Vector3))); break;
				case "type": TypeText(Find(a[1]), string.Join(" ", a.GetRange(2, a.Count - 2))); break;
				case "key":
					KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
					Input.SetKey(k, true);
					Input.SetKey(k, false);
					break;
				case "wait": EngineLoop.Run(float.Parse(a[1], Inv)); break;
				case "send": Send(Find(a[1]), a[2], a.Count > 3 ? a[3] : null); break;
				case "load": Application.LoadLevel(a[1]); break;
				case "new": New(a[1], a.Count > 2 ? a[2] : ""); break;
				case "set": Set(Find(a[1]), a[2], a[3]); break;
				case "active": SetActive(Find(a[1]), bool.Parse(a[2])); break;
				case "png": Png(Find(a[1]), a[2]); break;
				case "prefs": Prefs(); break;
				case "quit": return false;
				default: System.Console.WriteLine("commands: screen [object] | click <object> | tap <x> <y> | down <x> <y>|<object> | move <x> <y>|<object> [seconds] | up | tilt <x,y,z> | type <object> <text> | key <KeyCode> | wait <seconds> | send <object> <method> [arg] | load <scene> | new <path> [<Component>,...] | set <object> <Component>.<field> <value> | active <object> <bool> | png <object> <file> | prefs | quit"); return true;
			}
		}
		catch (Exception e)
		{
			System.Console.WriteLine("! " + line.Trim() + ": " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
		}
		if (!editor && cmd != "wait" && cmd != "move")
			EngineLoop.Run(StepSeconds);
		return !EngineLoop.QuitRequested;
	}

	/// <summary>Words of a line; "double quotes" keep spaces.</summary>
	static List<string> Tokens(string line)
	{
		List<string> list = new List<string>();
		int i = 0;
		while (i < line.Length)
		{
			if (char.IsWhiteSpace(line[i])) { i++; continue; }
			int end;
			if (line[i] == '"')
			{
				end = line.IndexOf('"', i + 1);
				if (end < 0) end = line.Length;
				list.Add(line.Substring(i + 1, end - i - 1));
				i = end + 1;
				continue;
			}
			end = i;
			while (end < line.Length && !char.IsWhiteSpace(line[end])) end++;
			list.Add(line.Substring(i, end - i));
			i = end;
		}
		return list;
	}

	// ---- objects ----

	static List<GameObject> Roots()
	{
		List<GameObject> roots = new List<GameObject>();
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
			if (go.transform.parent == null)
				roots.Add(go);
		made.RemoveAll(go => go == null);
		foreach (GameObject go in made)
			if (go.transform.parent == null && !roots.Contains(go))
				roots.Add(go);
		return roots;
	}

	static void Walk(Transform t, string path, List<KeyValuePair<GameObject, string>> list)
	{
		list.Add(new KeyValuePair<GameObject, string>(t.gameObject, path));
		for (int i = 0; i < t.childCount; i++)
			Walk(t.GetChild(i), path + "/" + t.GetChild(i).name, list);
	}

	/// <summary>An object by path from its root ("A/B/C"), else by the end of its path or its name ("B/C", "C"), active
	/// ones first.</summary>
	static GameObject Find(string spec)
	{
		GameObject built;
		if (building != null && building.TryGetValue(spec, out built))
			return built;
		List<KeyValuePair<GameObject, string>> all = new List<KeyValuePair<GameObject, string>>();
		foreach (GameObject root in Roots())
			Walk(root.transform, root.name, all);
		foreach (KeyValuePair<GameObject, string> p in all)
			if (p.Value == spec)
				return p.Key;
		GameObject found = null;
		foreach (KeyValuePair<GameObject, string> p in all)
			if (p.Value.EndsWith("/" + spec))
			{
				if (p.Key.activeInHierarchy)
					return p.Key;
				if (found == null)
					found = p.Key;
			}
		if (found == null)
			throw new ArgumentException("no object '" + spec + "'");
		return found;
	}

	static void Screen(GameObject only)
	{
		foreach (GameObject root in only != null ? new List<GameObject> { only } : Roots())
			if (root.activeInHierarchy)
				Print(root.transform, "");
	}

	static void Print(Transform t, string indent)
	{
		List<string> names = new List<string>();
		string text = "";
		foreach (Component c in t.GetComponents<Component>())
		{
			if (c is Transform)
				continue;
			Behaviour b = c as Behaviour;
			names.Add(b != null && !b.enabled ? "(" + c.GetType().Name + ")" : c.GetType().Name);
			UILabel label = c as UILabel;
			if (label != null && label.enabled)
				text += " \"" + label.text + "\"";
			string state = c.EngineState();
			if (state != null)
				text += " (" + state + ")";
			UITexture texture = c as UITexture;
			if (texture != null && texture.enabled && texture.mainTexture != null)
				text += " <" + texture.mainTexture.name + ">";
		}
		System.Console.WriteLine(indent + t.name + " [" + string.Join(", ", names) + "]" + text);
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf)
				Print(t.GetChild(i), indent + "  ");
	}

	// ---- the editor's part ----

	/// <summary>A new object with components by class name, or an instance of a prefab ("res:" and its Resources path).</summary>
	static void New(string path, string components)
	{
		int slash = path.LastIndexOf('/');
		GameObject parent = slash < 0 ? null : Find(path.Substring(0, slash));
		GameObject go;
		if (components.StartsWith("res:"))
		{
			GameObject prefab = (GameObject)Resources.Load(components.Substring(4), typeof(GameObject));
			if (prefab == null)
				throw new ArgumentException("no prefab " + components);
			bool wakes = prefab.activeSelf && (parent == null || parent.activeInHierarchy);
			if (wakes)
				prefab.SetActive(false); // the copy waits, inactive, for the next played command
			go = (GameObject)Object.Instantiate(prefab, parent != null ? parent.transform : null);
			if (wakes)
			{
				prefab.SetActive(true);
				pending.Add(go);
			}
			go.name = path.Substring(slash + 1);
			Made(path, go);
			instances.Add(go);
			made.Add(go);
			return;
		}
		go = new GameObject(path.Substring(slash + 1));
		if (parent == null || parent.activeInHierarchy)
		{
			go.SetActive(false);
			pending.Add(go);
		}
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		Made(path, go);
		made.Add(go);
		foreach (string c in components.Split(',', StringSplitOptions.RemoveEmptyEntries))
			if (go.AddComponent(c) == null)
				System.Console.WriteLine("! no component " + c);
	}

	static void Made(string path, GameObject go)
	{
		if (building != null)
			building[path] = go;
		else
			bare.Add(go);
	}

	static void SetActive(GameObject go, bool value)
	{
		if (pending.Remove(go))
			Fill(go, 0);
		go.SetActive(value);
	}

	/// <summary>Wakes the objects made since the last played command, their unset references filled first: all become
	/// active before any wakes, as when a scene loads.</summary>
	static void Activate()
	{
		GameObject[] list = pending.ToArray();
		pending.Clear();
		foreach (GameObject go in list)
			Fill(go, 0);
		EngineLoop.EnterScene(list);
	}

	/// <summary>Sets a member of a component ("Comp.field"), or one further in by field names and list indexes
	/// ("UIButton.onClick.0.target"). A field set to null stays unset (not filled), for code that finds it itself.</summary>
	static void Set(GameObject go, string member, string value)
	{
		string[] path = member.Split('.');
		object target = path[0] == "GameObject" ? go : go.GetComponent(path[0]);
		if (target == null)
			throw new ArgumentException(go.name + " has no " + path[0]);
		for (int i = 1; i < path.Length - 1; i++)
		{
			int index, next;
			if (target is IList && int.TryParse(path[i], out index))
			{
				IList list = (IList)target;
				Type element = list.GetType().IsArray ? list.GetType().GetElementType() : list.GetType().GetGenericArguments()[0];
				if (list[index] == null && Creatable(element))
					list[index] = Activator.CreateInstance(element);
				target = list[index];
			}
			else
				target = Member(target, path[i], int.TryParse(path[i + 1], out next) ? next + 1 : 0);
			if (target == null)
				throw new ArgumentException(member + ": " + path[i] + " is null");
		}
		string name = path[path.Length - 1];
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				f.SetValue(target, Value(value, f.FieldType));
				if (value == "null")
					unset.Add((target, f));
				return;
			}
			PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (p != null && p.CanWrite)
			{
				p.SetValue(target, Value(value, p.PropertyType));
				return;
			}
		}
		throw new ArgumentException(target.GetType().Name + " has no field " + name);
	}

	/// <summary>A member's value on the way to a field. As the editor does, a missing serializable class, list or array
	/// is made, and a list or array grows to hold count items.</summary>
	static object Member(object target, string name, int count)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				object v = f.GetValue(target);
				Type type = f.FieldType;
				if (v == null && (Creatable(type) || type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
					v = type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type);
				if (v is Array && ((Array)v).Length < count)
				{
					Array grown = Array.CreateInstance(type.GetElementType(), count);
					Array.Copy((Array)v, grown, ((Array)v).Length);
					v = grown;
				}
				while (v is IList && !(v is Array) && ((IList)v).Count < count)
					((IList)v).Add(null);
				f.SetValue(target, v);
				return v;
			}
			PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (p != null && p.CanRead)
				return p.GetValue(target);
		}
		throw new ArgumentException(target.GetType().Name + " has no field " + name);
	}

	/// <summary>A value of a type from its text: number, bool, enum, string, "x,y,z" vectors and colours,
	/// @object (or its component), res:path (a Resources asset), items separated by ';' for arrays and lists.</summary>
	static object Value(string s, Type type)
	{
		if (s == "null")
			return null;
		Type element = type.IsArray ? type.GetElementType()
			: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
		if (element != null)
		{
			string[] items = s.Length == 0 ? new string[0] : s.Split(';');
			IList list = type.IsArray ? Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < items.Length; i++)
				if (type.IsArray) list[i] = Value(items[i], element); else list.Add(Value(items[i], element));
			return list;
		}
		if (s.StartsWith("@") || s.StartsWith("res:"))
		{
			bool component = typeof(Component).IsAssignableFrom(type);
			Object o = s.StartsWith("@") ? Find(s.Substring(1)) : Resources.Load(s.Substring(4), component ? typeof(GameObject) : type);
			return component && o is GameObject ? ((GameObject)o).GetComponent(type) : o;
		}
		if (type == typeof(string) || type == typeof(object)) return s;
		if (type == typeof(bool)) return bool.Parse(s);
		if (type.IsEnum) return Enum.Parse(type, s, true);
		if (type.IsPrimitive) return Convert.ChangeType(s, type, Inv);
		float[] v = Array.ConvertAll(s.Split(','), x => float.Parse(x, Inv));
		float At(int i, float d) { return i < v.Length ? v[i] : d; }
		if (type == typeof(Vector2)) return new Vector2(At(0, 0), At(1, 0));
		if (type == typeof(Vector3)) return new Vector3(At(0, 0), At(1, 0), At(2, 0));
		if (type == typeof(Vector4)) return new Vector4(At(0, 0), At(1, 0), At(2, 0), At(3, 0));
		if (type == typeof(Color)) return new Color(At(0, 0), At(1, 0), At(2, 0), At(3, 1));
		throw new FormatException("'" + s + "' for " + type.Name);
	}

	/// <summary>What loading a scene gives the fields of host-made objects: a null serialized string, array, list or
	/// serializable class comes out empty; an unset object reference gets a blank object (a same-named child for a
	/// GameObject, the component of the field's type found in the object or its children, else a disabled one on a
	/// blank child), except on objects made by commands, where it stays null as in Unity.</summary>
	static void Fill(GameObject go, int depth)
	{
		if (go == null || instances.Contains(go))
			return;
		if (bare.Remove(go))
			depth = BlankDepth;
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < go.transform.childCount; i++)
			children.Add(go.transform.GetChild(i));
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(mb) == null && Serialized(f) && !unset.Contains((mb, f)))
						f.SetValue(mb, Blank(go, f, depth));
		foreach (Transform c in children)
			Fill(c.gameObject, depth);
	}

	/// <summary>A plain serializable class, whose items the editor makes.</summary>
	static bool Creatable(Type t)
	{
		return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
	}

	static bool Serialized(FieldInfo f)
	{
		return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
			&& !typeof(Delegate).IsAssignableFrom(f.FieldType);
	}

	static object Blank(GameObject owner, FieldInfo f, int depth)
	{
		Type t = f.FieldType;
		if (t == typeof(string))
			return "";
		if (t.IsArray)
			return Array.CreateInstance(t.GetElementType(), 0);
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			return Activator.CreateInstance(t);
		if (!typeof(Object).IsAssignableFrom(t))
			return Creatable(t) ? Activator.CreateInstance(t) : null;
		if (depth >= BlankDepth || t.IsAbstract)
			return null;
		if (t == typeof(GameObject) || t == typeof(Transform))
		{
			Transform named = owner.transform.Find(f.Name);
			GameObject g = named != null ? named.gameObject : Child(owner, f.Name);
			return t == typeof(GameObject) ? g : g.transform;
		}
		if (typeof(Component).IsAssignableFrom(t))
		{
			Component near = owner.GetComponentInChildren(t, true);
			if (near != null)
				return near;
			GameObject g = Child(owner, f.Name);
			Component c = g.AddComponent(t);
			if (c is Behaviour)
				((Behaviour)c).enabled = false; // there to be called, not to run on its own
			Fill(g, depth + 1);
			return c;
		}
		return t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : null;
	}

	static GameObject Child(GameObject owner, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(owner.transform, false);
		return g;
	}

	// ---- playing ----

	static void Click(GameObject go)
	{
		if (Has(go, "OnMouseDown") || Has(go, "OnMouseUpAsButton") || Has(go, "OnMouseUp"))
		{
			if (!Has(go, "OnClick") && !Has(go, "OnPress"))
			{
				Input.Tap(ScreenPoint(go));
				return;
			}
		}
		UICamera.Notify(go, "OnPress", true);
		UICamera.Notify(go, "OnPress", false);
		UICamera.Notify(go, "OnClick", null);
	}

	/// <summary>Where the main camera shows an object (its collider's centre, else its position).</summary>
	static Vector2 ScreenPoint(GameObject go)
	{
		Collider col = go.GetComponent<Collider>();
		return Camera.main.WorldToScreenPoint(col != null ? col.bounds.center : go.transform.position);
	}

	/// <summary>True when a[i] names an object rather than an x coordinate.</summary>
	static bool Named(List<string> a, int i)
	{
		float x;
		return !float.TryParse(a[i], NumberStyles.Float, Inv, out x);
	}

	/// <summary>A screen point from the words at a[i]: "x y", or an object's screen point.</summary>
	static Vector2 Point(List<string> a, int i)
	{
		return Named(a, i) ? ScreenPoint(Find(a[i])) : new Vector2(float.Parse(a[i], Inv), float.Parse(a[i + 1], Inv));
	}

	/// <summary>Presses an NGUI object (OnPress) or the pointer at a point, held until up.</summary>
	static void Down(List<string> a)
	{
		pressed = Named(a, 1) ? Find(a[1]) : null;
		if (pressed != null && (Has(pressed, "OnPress") || Has(pressed, "OnClick")))
		{
			Input.SetMousePosition(Point(a, 1));
			UICamera.Notify(pressed, "OnPress", true);
		}
		else
		{
			pressed = null;
			Input.PointerDown(Point(a, 1));
		}
	}

	static void Up()
	{
		if (pressed == null)
		{
			Input.PointerUp();
			return;
		}
		UICamera.Notify(pressed, "OnPress", false);
		UICamera.Notify(pressed, "OnClick", null);
		pressed = null;
	}

	/// <summary>Moves the held pointer to a point in even steps, one a frame, over that much time; a held NGUI object gets
	/// OnDrag(delta) at each step.</summary>
	static void Move(Vector2 to, float seconds)
	{
		Vector2 from = Input.mousePosition;
		int frames = Math.Max(1, (int)Math.Round(seconds / EngineLoop.FrameTime));
		for (int i = 1; i <= frames; i++)
		{
			Input.PointerMove(Vector2.Lerp(from, to, (float)i / frames));
			UICamera.Notify(pressed, "OnDrag", (to - from) / frames);
			EngineLoop.Tick();
		}
	}

	static bool Has(GameObject go, string method)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			if (mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
				return true;
		return false;
	}

	static void TypeText(GameObject go, string text)
	{
		UIInput input = go.GetComponentInChildren<UIInput>();
		if (input == null)
			throw new ArgumentException(go.name + " has no UIInput");
		input.value = text;
		input.Submit();
	}

	static void Send(GameObject go, string method, string arg)
	{
		if (arg == null)
		{
			go.SendMessage(method, SendMessageOptions.DontRequireReceiver);
			return;
		}
		Type type = typeof(string);
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == method && m.GetParameters().Length == 1)
					type = m.GetParameters()[0].ParameterType;
		go.SendMessage(method, Value(arg, type), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Writes the texture an object shows (its renderer's main texture or its UITexture; a webcam's current frame) to a PNG file.</summary>
	static void Png(GameObject go, string file)
	{
		Renderer r = go.GetComponent<Renderer>();
		UITexture ui = go.GetComponent<UITexture>();
		Texture shown = r != null && r.sharedMaterial != null ? r.sharedMaterial.mainTexture : ui != null ? ui.mainTexture : null;
		Texture2D tex = shown as Texture2D;
		WebCamTexture cam = shown as WebCamTexture;
		if (cam != null)
		{
			tex = new Texture2D(cam.width, cam.height);
			tex.SetPixels(cam.GetPixels());
		}
		if (tex == null)
			throw new ArgumentException(go.name + " shows no Texture2D");
		File.WriteAllBytes(file, tex.EncodeToPNG());
		System.Console.WriteLine(file + ": " + tex.width + "x" + tex.height);
	}

	static void Prefs()
	{
		string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
		if (string.IsNullOrEmpty(path))
			path = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
		if (File.Exists(path))
			foreach (string line in File.ReadAllLines(path))
				System.Console.WriteLine(line.Replace('\t', ' '));
	}
}
