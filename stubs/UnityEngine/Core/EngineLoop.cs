// Stand-in for the Unity engine: the player loop (not Unity API) that the host and tests drive, with the object registry and lifecycle.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>Stand-in API: runs frames of the player loop (Unity runs this itself).</summary>
	public static class EngineLoop
	{
		static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Component> s_EngineUpdaters = new List<Component>();
		static readonly Dictionary<Type, bool> s_HasEngineUpdate = new Dictionary<Type, bool>();
		static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static PendingLoad s_PendingLoad;

		/// <summary>Called after a level load has dropped the objects not kept by DontDestroyOnLoad and set
		/// Application.loadedLevelName, so that the host can add that scene's root objects.</summary>
		public static Action<string> SceneLoader;

		/// <summary>The scenes of the build, by index (Application.LoadLevel(int), loadedLevel, levelCount).
		/// A scene loaded by a name not in the list is appended.</summary>
		public static readonly List<string> Levels = new List<string>();

		/// <summary>Seconds of unscaled time per frame (env UNITY_FRAME_TIME, default 1/30).</summary>
		public static float FrameTime = ReadFrameTime();

		/// <summary>Set by Application.Quit (cleared by CancelQuit); the host may stop when it is set.</summary>
		public static bool QuitRequested;

		static float ReadFrameTime()
		{
			string s = Environment.GetEnvironmentVariable("UNITY_FRAME_TIME");
			float f;
			if (!string.IsNullOrEmpty(s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) && f > 0f)
				return f;
			return 1f / 30f;
		}

		sealed class PendingDestroy
		{
			public Object obj;
			public double due;
		}

		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
			public float rate;
			public bool removed;
		}

		sealed class PendingLoad
		{
			public string name;
			public bool additive;
			public AsyncOperation op;
		}

		// ---- frames ----

		/// <summary>One frame: time, input, fixed steps (FixedUpdate, physics, WaitForFixedUpdate), Start, Update,
		/// Invoke timers, coroutines, LateUpdate, OnGUI, end of frame, deferred Destroy, pending level load.</summary>
		public static void Tick()
		{
			float step = Time.captureFramerate > 0 ? 1f / Time.captureFramerate : FrameTime;
			Time.EngineAdvance(step);
			Guard(Input.EngineFrame);

			RunStarts();
			int maxSteps = Math.Max(1, (int)Math.Ceiling(Time.maximumDeltaTime / Time.fixedDeltaTime));
			int steps = 0;
			while (Time.fixedDeltaTime > 0f && Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-6)
			{
				if (steps++ >= maxSteps)
				{
					Time.s_FixedTime = Time.s_Time;
					break;
				}
				Time.s_FixedTime += Time.fixedDeltaTime;
				Time.s_FixedStep++;
				Time.s_InFixedStep = true;
				try
				{
					RunStarts();
					CallOnBehaviours(EngineMessages.FixedUpdateIndex);
					Guard(Physics.EngineFrame);
					EngineCoroutines.Resume(EngineCoroutines.WaitFixed);
				}
				finally
				{
					Time.s_InFixedStep = false;
				}
			}

			RunStarts();
			CallOnBehaviours(EngineMessages.UpdateIndex);
			RunEngineUpdates();
			RunInvokes();
			EngineCoroutines.Resume(EngineCoroutines.WaitNextFrame);
			CallOnBehaviours(EngineMessages.LateUpdateIndex);
			CallOnBehaviours(EngineMessages.OnGUIIndex);
			EngineCoroutines.Resume(EngineCoroutines.WaitEndOfFrame);
			RunPendingDestroys();
			RunPendingLoad();
			Sweep();
		}

		/// <summary>Ticks until that much scaled time has passed (at least one frame; unscaled while timeScale is 0).</summary>
		public static void Run(float seconds)
		{
			double start = Time.s_Time;
			double startUnscaled = Time.s_UnscaledTime;
			do
			{
				Tick();
				if (Time.timeScale <= 0f && Time.s_UnscaledTime - startUnscaled >= seconds - 1e-6)
					break;
			}
			while (Time.s_Time - start < seconds - 1e-6);
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
				Tick();
		}

		/// <summary>For tests: destroys every scene object (DontDestroyOnLoad ones too; prefab assets stay), stops
		/// coroutines and timers, resets Time, the loaded level and pending loads.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
				if (go.EngineInScene && (object)go.m_Transform.m_Parent == null)
					DestroyGameObject(go);
			s_PendingDestroys.Clear();
			s_Invokes.Clear();
			EngineCoroutines.Clear();
			s_PendingLoad = null;
			Sweep();
			Time.EngineReset();
			Application.s_LoadedLevelName = "";
			Application.s_LoadedLevel = 0;
			QuitRequested = false;
		}

		/// <summary>Stand-in API: sends a message (e.g. OnApplicationPause) to every active scene MonoBehaviour.</summary>
		public static void Broadcast(string methodName, object value = null)
		{
			foreach (GameObject go in s_GameObjects.ToArray())
				if (go.EngineInScene && go.activeInHierarchy)
					EngineMessages.Send(go, methodName, value);
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		// ---- registry ----

		internal static void RegisterGameObject(GameObject go) { s_GameObjects.Add(go); }

		internal static IEnumerable<GameObject> SceneGameObjects()
		{
			for (int i = 0; i < s_GameObjects.Count; i++)
			{
				GameObject go = s_GameObjects[i];
				if (go.EngineInScene)
					yield return go;
			}
		}

		internal static int RootIndex(Transform t)
		{
			int i = 0;
			foreach (GameObject go in s_GameObjects)
			{
				if (go.m_Destroyed || go.m_IsAsset != t.gameObject.m_IsAsset || (object)go.m_Transform.m_Parent != null)
					continue;
				if (ReferenceEquals(go.m_Transform, t))
					return i;
				i++;
			}
			return 0;
		}

		internal static void CollectHierarchy(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			List<Transform> children = go.m_Transform.m_Children;
			for (int i = 0; i < children.Count; i++)
				CollectHierarchy(children[i].gameObject, list);
		}

		internal static void SetAssetRecursive(GameObject go, bool asset)
		{
			List<GameObject> list = new List<GameObject>();
			CollectHierarchy(go, list);
			foreach (GameObject g in list)
				g.m_IsAsset = asset;
		}

		// ---- lifecycle ----

		static bool IsEnabled(Component c)
		{
			Behaviour b = c as Behaviour;
			return (object)b == null || b.m_Enabled;
		}

		/// <summary>Awake (once) then OnEnable for a component of an active scene object.</summary>
		internal static void AwakeAndEnable(Component c)
		{
			if (c.m_Destroyed)
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				if (HasEngineUpdate(c.GetType()))
					s_EngineUpdaters.Add(c);
				try { c.OnEngineAwake(); }
				catch (Exception e) { Debug.LogException(e); }
				if ((object)mb != null)
				{
					s_Behaviours.Add(mb);
					EngineMessages.CallLifecycle(mb, EngineMessages.AwakeIndex);
				}
			}
			if (c.m_Destroyed || (object)c.m_GameObject == null || !c.m_GameObject.activeInHierarchy || !c.m_GameObject.EngineInScene)
				return;
			if (!c.m_EnableCalled && IsEnabled(c))
			{
				c.m_EnableCalled = true;
				try { c.OnEngineEnable(); }
				catch (Exception e) { Debug.LogException(e); }
				if ((object)mb != null)
					EngineMessages.CallLifecycle(mb, EngineMessages.OnEnableIndex);
			}
		}

		static void Disable(Component c)
		{
			if (!c.m_EnableCalled)
				return;
			c.m_EnableCalled = false;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
				EngineMessages.CallLifecycle(mb, EngineMessages.OnDisableIndex);
			try { c.OnEngineDisable(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static bool HasEngineUpdate(Type t)
		{
			bool has;
			if (!s_HasEngineUpdate.TryGetValue(t, out has))
			{
				System.Reflection.MethodInfo m = t.GetMethod("OnEngineUpdate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				has = m != null && m.DeclaringType != typeof(Component);
				s_HasEngineUpdate[t] = has;
			}
			return has;
		}

		internal static void OnHierarchyActivationChanged(GameObject root, bool nowActive)
		{
			List<GameObject> list = new List<GameObject>();
			CollectHierarchy(root, list);
			foreach (GameObject go in list)
			{
				if (!go.EngineInScene)
					continue;
				if (nowActive)
				{
					if (!go.activeInHierarchy)
						continue;
					foreach (Component c in go.m_Components.ToArray())
					{
						if (!go.activeInHierarchy)
							break;
						AwakeAndEnable(c);
					}
				}
				else
				{
					if (go.activeInHierarchy)
						continue;
					foreach (Component c in go.m_Components.ToArray())
					{
						Disable(c);
						MonoBehaviour mb = c as MonoBehaviour;
						if ((object)mb != null)
							EngineCoroutines.StopAll(mb);
					}
				}
			}
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			GameObject go = b.m_GameObject;
			if ((object)go == null || !go.EngineInScene || !go.activeInHierarchy || !b.m_Awoken || b.m_Destroyed)
				return;
			if (b.m_Enabled)
				AwakeAndEnable(b);
			else
				Disable(b);
		}

		/// <summary>Awake/OnEnable for every active object of a hierarchy that just entered the scene (Instantiate).</summary>
		internal static void EnterScene(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			CollectHierarchy(root, list);
			foreach (GameObject go in list)
			{
				if (!go.EngineInScene || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_Components.ToArray())
					AwakeAndEnable(c);
			}
		}

		/// <summary>Stand-in API for the host: a loaded scene's roots (inactive until now) all become active first, then
		/// each wakes in turn (Awake/OnEnable), as Unity does when a scene loads, so every Awake finds the others.</summary>
		public static void EnterScene(GameObject[] roots)
		{
			foreach (GameObject go in roots)
				if ((object)go != null && !go.m_Destroyed)
					go.m_ActiveSelf = true;
			foreach (GameObject go in roots)
				if ((object)go != null && !go.m_Destroyed)
					EnterScene(go);
		}

		static void RunStarts()
		{
			// Start runs for behaviours that are enabled on active objects, once, before their first Update
			for (int i = 0; i < s_Behaviours.Count; i++)
			{
				MonoBehaviour mb = s_Behaviours[i];
				if (mb.m_Started || !IsLive(mb))
					continue;
				mb.m_Started = true;
				EngineMessages.CallLifecycle(mb, EngineMessages.StartIndex);
			}
		}

		static bool IsLive(MonoBehaviour mb)
		{
			GameObject go = mb.m_GameObject;
			return !mb.m_Destroyed && mb.m_Enabled && mb.m_EnableCalled && (object)go != null && go.EngineInScene && go.activeInHierarchy;
		}

		static void CallOnBehaviours(int index)
		{
			MonoBehaviour[] snapshot = s_Behaviours.ToArray();
			foreach (MonoBehaviour mb in snapshot)
			{
				if (!mb.m_Started || !IsLive(mb))
					continue;
				EngineMessages.CallLifecycle(mb, index);
			}
		}

		static void RunEngineUpdates()
		{
			foreach (Component c in s_EngineUpdaters.ToArray())
			{
				GameObject go = c.m_GameObject;
				if (c.m_Destroyed || !c.m_EnableCalled || (object)go == null || !go.EngineInScene || !go.activeInHierarchy)
					continue;
				try { c.OnEngineUpdate(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		static void Sweep()
		{
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_EngineUpdaters.RemoveAll(c => c.m_Destroyed);
			s_GameObjects.RemoveAll(g => g.m_Destroyed);
			s_Invokes.RemoveAll(e => e.removed);
			EngineCoroutines.Sweep();
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			s_PendingDestroys.Add(new PendingDestroy { obj = obj, due = Time.s_Time + Math.Max(0f, t) });
		}

		static void RunPendingDestroys()
		{
			if (s_PendingDestroys.Count == 0)
				return;
			double now = Time.s_Time;
			List<PendingDestroy> due = new List<PendingDestroy>();
			for (int i = 0; i < s_PendingDestroys.Count; i++)
				if (s_PendingDestroys[i].due <= now + 1e-9)
				{
					due.Add(s_PendingDestroys[i]);
					s_PendingDestroys.RemoveAt(i--);
				}
			foreach (PendingDestroy p in due)
				if (p.obj.EngineAlive)
					DestroyNow(p.obj, false);
		}

		internal static void DestroyNow(Object obj, bool allowDestroyingAssets)
		{
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				if (go.m_IsAsset && !allowDestroyingAssets)
				{
					Debug.LogError("Destroying assets is not permitted to avoid data loss. (" + go.name + ")");
					return;
				}
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if ((object)c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed. Destroy the GameObject instead.");
					return;
				}
				DestroyComponent(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject root)
		{
			if (root.m_Destroyed)
				return;
			List<GameObject> list = new List<GameObject>();
			CollectHierarchy(root, list);
			if (root.EngineInScene)
			{
				foreach (GameObject go in list)
					foreach (Component c in go.m_Components.ToArray())
						Disable(c);
				foreach (GameObject go in list)
					foreach (Component c in go.m_Components.ToArray())
						CallOnDestroy(c);
			}
			foreach (GameObject go in list)
			{
				foreach (Component c in go.m_Components)
					ForgetComponent(c);
				go.m_Destroyed = true;
			}
			Transform t = root.m_Transform;
			if ((object)t.m_Parent != null)
			{
				t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
			}
		}

		static void DestroyComponent(Component c)
		{
			GameObject go = c.m_GameObject;
			if ((object)go != null && go.EngineInScene)
			{
				Disable(c);
				CallOnDestroy(c);
			}
			ForgetComponent(c);
			if ((object)go != null)
				go.m_Components.Remove(c);
		}

		static void CallOnDestroy(Component c)
		{
			if (!c.m_Awoken || c.m_Destroyed)
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
				EngineMessages.CallLifecycle(mb, EngineMessages.OnDestroyIndex);
			try { c.OnEngineDestroy(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static void ForgetComponent(Component c)
		{
			c.m_Destroyed = true;
			c.m_EnableCalled = false;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				EngineCoroutines.StopAll(mb);
				CancelInvoke(mb, null);
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
		{
			s_Invokes.Add(new InvokeEntry { owner = owner, name = name, due = Time.s_Time + Math.Max(0f, time), rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			foreach (InvokeEntry e in s_Invokes)
				if (ReferenceEquals(e.owner, owner) && (name == null || e.name == name))
					e.removed = true;
		}

		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			foreach (InvokeEntry e in s_Invokes)
				if (!e.removed && ReferenceEquals(e.owner, owner) && (name == null || e.name == name))
					return true;
			return false;
		}

		static void RunInvokes()
		{
			if (s_Invokes.Count == 0)
				return;
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				for (int guard = 0; guard < 100 && !e.removed && e.due <= Time.s_Time + 1e-9; guard++)
				{
					if (e.owner.m_Destroyed)
					{
						e.removed = true;
						break;
					}
					if (e.rate < 0f)
						e.removed = true;
					else
						e.due += e.rate > 0f ? e.rate : Time.deltaTime > 0f ? Time.deltaTime : 1f;
					System.Reflection.MethodInfo m = EngineMessages.FindMethod(e.owner.GetType(), e.name, null, false);
					if (m != null && m.GetParameters().Length != 0)
						m = null;
					if (m == null)
						Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
					else
						EngineMessages.Call(e.owner, m, null);
				}
			}
		}

		// ---- levels ----

		internal static AsyncOperation RequestLoad(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			s_PendingLoad = new PendingLoad { name = name, additive = additive, op = op };
			return op;
		}

		internal static bool IsLoading { get { return s_PendingLoad != null; } }

		internal static string LevelName(int index)
		{
			if (index >= 0 && index < Levels.Count)
				return Levels[index];
			Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
			return null;
		}

		static void RunPendingLoad()
		{
			PendingLoad load = s_PendingLoad;
			if (load == null)
				return;
			if (!load.op.allowSceneActivation)
			{
				load.op.m_Progress = 0.9f;
				return;
			}
			s_PendingLoad = null;
			if (!load.additive)
			{
				foreach (GameObject go in s_GameObjects.ToArray())
					if (go.EngineInScene && (object)go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad)
						DestroyGameObject(go);
				Sweep();
			}
			int index = Levels.IndexOf(load.name);
			if (index < 0)
			{
				Levels.Add(load.name);
				index = Levels.Count - 1;
			}
			Application.s_LoadedLevelName = load.name;
			Application.s_LoadedLevel = index;
			Time.s_LevelLoadTime = Time.s_Time;
			if (SceneLoader != null)
			{
				try { SceneLoader(load.name); }
				catch (Exception e) { Debug.LogException(e); }
			}
			load.op.m_Progress = 1f;
			load.op.m_IsDone = true;
			Broadcast("OnLevelWasLoaded", index);
		}
	}
}
