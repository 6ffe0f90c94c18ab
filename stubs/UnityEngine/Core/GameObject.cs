// Stand-in for the Unity engine: GameObject (components, activation, tags and layers, Find, messages, legacy shortcuts, prefab assets).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed partial class GameObject
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		internal bool m_DontDestroyOnLoad;
		string m_Tag = "Untagged";
		int m_Layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			if (components != null)
				foreach (Type t in components)
					AddComponent(t);
		}

		internal GameObject(string name, bool asset)
		{
			m_Name = name ?? "";
			m_IsAsset = asset;
			m_Transform = new Transform();
			EngineAttach(m_Transform);
			EngineLoop.RegisterGameObject(this);
		}

		/// <summary>Stand-in API: a GameObject outside the scene (a prefab asset). Its components get no
		/// lifecycle calls and Find/FindObjectsOfType do not see it; children parented under it are assets too.</summary>
		public static GameObject CreateAsset(string name)
		{
			return new GameObject(name, true);
		}

		internal void EngineAttach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }

		public string tag
		{
			get { return m_Tag; }
			set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
		}

		public bool CompareTag(string tag) { return m_Tag == tag; }

		public int layer
		{
			get { return m_Layer; }
			set
			{
				if (value < 0 || value > 31)
				{
					Debug.LogError("A game object can only be in one layer. The layer needs to be in the range [0...31]");
					return;
				}
				m_Layer = value;
			}
		}

		public bool isStatic { get; set; }

		// ---- activation ----

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf)
					return false;
				Transform p = m_Transform.m_Parent;
				return (object)p == null || p.gameObject.activeInHierarchy;
			}
		}

		/// <summary>In the scene (not a prefab asset) and not destroyed.</summary>
		internal bool EngineInScene { get { return !m_IsAsset && !m_Destroyed; } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
				return;
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			if (wasActive != activeInHierarchy)
				EngineLoop.OnHierarchyActivationChanged(this, !wasActive);
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			for (int i = 0; i < m_Transform.childCount; i++)
				m_Transform.GetChild(i).gameObject.SetActiveRecursively(state);
		}

		// ---- components ----

		public Component GetComponent(Type type)
		{
			if (type == null)
				return null;
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			Type t = EngineTypes.FindComponentType(type);
			return t == null ? null : GetComponent(t);
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			EngineCollect(type, list);
			return EngineTypes.ToArray(type, list);
		}

		public T[] GetComponents<T>()
		{
			List<Component> list = new List<Component>();
			EngineCollect(typeof(T), list);
			return EngineTypes.ToArrayOf<T>(list);
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			results.AddRange(GetComponents<T>());
		}

		internal void EngineCollect(Type type, List<Component> list)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					list.Add(c);
		}

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			return EngineFindInChildren(this, type, includeInactive);
		}

		static Component EngineFindInChildren(GameObject go, Type type, bool includeInactive)
		{
			if (includeInactive || go.activeInHierarchy)
			{
				Component c = go.GetComponent(type);
				if ((object)c != null)
					return c;
			}
			Transform t = go.m_Transform;
			for (int i = 0; i < t.m_Children.Count; i++)
			{
				Component c = EngineFindInChildren(t.m_Children[i].gameObject, type, includeInactive);
				if ((object)c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			EngineCollectInChildren(this, type, includeInactive, list);
			return EngineTypes.ToArray(type, list);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			EngineCollectInChildren(this, typeof(T), includeInactive, list);
			return EngineTypes.ToArrayOf<T>(list);
		}

		public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren<T>(false, results); }

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			results.AddRange(GetComponentsInChildren<T>(includeInactive));
		}

		static void EngineCollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			go.EngineCollect(type, list);
			Transform t = go.m_Transform;
			for (int i = 0; i < t.m_Children.Count; i++)
				EngineCollectInChildren(t.m_Children[i].gameObject, type, includeInactive, list);
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
			{
				if (!t.gameObject.activeInHierarchy)
					continue;
				Component c = t.gameObject.GetComponent(type);
				if ((object)c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public Component[] GetComponentsInParent(Type type) { return GetComponentsInParent(type, false); }

		public Component[] GetComponentsInParent(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
				if (includeInactive || t.gameObject.activeInHierarchy)
					t.gameObject.EngineCollect(type, list);
			return EngineTypes.ToArray(type, list);
		}

		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
				if (includeInactive || t.gameObject.activeInHierarchy)
					t.gameObject.EngineCollect(typeof(T), list);
			return EngineTypes.ToArrayOf<T>(list);
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + componentType);
				return null;
			}
			if (m_Destroyed)
				return null;
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
					m_Transform.EngineBecomeRectTransform();
				return m_Transform;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (needed != null && (object)GetComponent(needed) == null)
						AddComponent(needed);
			Component c = EngineTypes.CreateComponent(componentType);
			EngineAttach(c);
			if (EngineInScene && activeInHierarchy)
				EngineLoop.AwakeAndEnable(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type t = EngineTypes.FindComponentType(className);
			if (t == null)
			{
				Debug.LogError("AddComponent: class '" + className + "' not found");
				return null;
			}
			return AddComponent(t);
		}

		// ---- legacy shortcut properties ----

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		// ---- messages ----

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			int received = EngineMessages.Send(this, methodName, value);
			if (received == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			int received = 0;
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
				received += EngineMessages.Send(t.gameObject, methodName, value);
			if (received == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			List<GameObject> all = new List<GameObject>();
			EngineLoop.CollectHierarchy(this, all);
			int received = 0;
			foreach (GameObject go in all)
				received += EngineMessages.Send(go, methodName, parameter);
			if (received == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		// ---- finding ----

		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in EngineLoop.SceneGameObjects())
					if (go.m_Name == name && go.activeInHierarchy)
						return go;
				return null;
			}
			bool fromRoot = name.StartsWith("/");
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			foreach (GameObject go in EngineLoop.SceneGameObjects())
			{
				if (go.m_Name != first || (fromRoot && (object)go.m_Transform.m_Parent != null))
					continue;
				Transform t = rest == null ? go.m_Transform : go.m_Transform.Find(rest);
				if ((object)t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineLoop.SceneGameObjects())
				if (go.m_Tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in EngineLoop.SceneGameObjects())
				if (go.m_Tag == tag && go.activeInHierarchy)
					list.Add(go);
			return list.ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent(typeof(MeshFilter));
			go.AddComponent(typeof(MeshRenderer));
			switch (type)
			{
				case PrimitiveType.Sphere: go.AddComponent(typeof(SphereCollider)); break;
				case PrimitiveType.Capsule:
				case PrimitiveType.Cylinder: go.AddComponent(typeof(CapsuleCollider)); break;
				case PrimitiveType.Cube: go.AddComponent(typeof(BoxCollider)); break;
				default: go.AddComponent(typeof(MeshCollider)); break;
			}
			return go;
		}
	}
}
