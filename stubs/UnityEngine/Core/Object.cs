// Stand-in for the Unity engine: UnityEngine.Object (name, instance id, the "fake null" of destroyed objects, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		static int s_NextInstanceID;

		internal int m_InstanceID;
		internal string m_Name = "";
		internal bool m_Destroyed;
		HideFlags m_HideFlags;

		public Object()
		{
			m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextInstanceID);
		}

		public string name
		{
			get { return EngineGetName(); }
			set { EngineSetName(value); }
		}

		internal virtual string EngineGetName() { return m_Name; }
		internal virtual void EngineSetName(string value) { m_Name = value ?? ""; }

		public HideFlags hideFlags
		{
			get { return m_HideFlags; }
			set { m_HideFlags = value; }
		}

		public int GetInstanceID() { return m_InstanceID; }

		public override int GetHashCode() { return m_InstanceID; }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if ((object)o == null && other != null)
				return false;
			return CompareBaseObjects(this, o);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>Alive = not destroyed (the engine side of Unity's "fake null").</summary>
		internal virtual bool EngineAlive { get { return !m_Destroyed; } }

		static bool CompareBaseObjects(Object lhs, Object rhs)
		{
			bool lhsNull = (object)lhs == null;
			bool rhsNull = (object)rhs == null;
			if (lhsNull && rhsNull)
				return true;
			if (rhsNull)
				return !lhs.EngineAlive;
			if (lhsNull)
				return !rhs.EngineAlive;
			return ReferenceEquals(lhs, rhs);
		}

		public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
		public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
		public static implicit operator bool(Object exists) { return !CompareBaseObjects(exists, null); }

		internal Object EngineMemberwiseClone() { return (Object)MemberwiseClone(); }

		// ---- Instantiate ----

		public static Object Instantiate(Object original)
		{
			CheckNullArgument(original);
			return EngineCloner.Instantiate(original, null, false, Vector3.zero, Quaternion.identity, false);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			CheckNullArgument(original);
			return EngineCloner.Instantiate(original, null, true, position, rotation, true);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			CheckNullArgument(original);
			return EngineCloner.Instantiate(original, parent, true, position, rotation, true);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Instantiate(original, parent, false);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			CheckNullArgument(original);
			return EngineCloner.Instantiate(original, parent, false, Vector3.zero, Quaternion.identity, instantiateInWorldSpace);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation, parent);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent, false);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Instantiate((Object)original, parent, worldPositionStays);
		}

		static void CheckNullArgument(Object original)
		{
			if ((object)original == null || !original.EngineAlive)
				throw new ArgumentException("The Object you want to instantiate is null.");
		}

		// ---- Destroy ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if ((object)obj == null || !obj.EngineAlive)
				return;
			EngineLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if ((object)obj == null || !obj.EngineAlive)
				return;
			EngineLoop.DestroyNow(obj, allowDestroyingAssets);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).gameObject;
			if ((object)go == null)
				return;
			Transform root = go.transform.root;
			root.gameObject.m_DontDestroyOnLoad = true;
		}

		// ---- Find ----

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in EngineLoop.SceneGameObjects())
					if (go.activeInHierarchy)
						found.Add(go);
			}
			else if (typeof(Component).IsAssignableFrom(type) || type.IsInterface || type == typeof(Object))
			{
				foreach (GameObject go in EngineLoop.SceneGameObjects())
				{
					if (!go.activeInHierarchy)
						continue;
					foreach (Component c in go.m_Components)
						if (type.IsInstanceOfType(c) && c.EngineAlive)
							found.Add(c);
				}
			}
			Array arr = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++)
				arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return (T[])FindObjectsOfType(typeof(T));
		}
	}
}
