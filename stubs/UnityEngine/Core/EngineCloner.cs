// Stand-in for the Unity engine: Instantiate's deep copy of a hierarchy and its serialized fields, with references remapped to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class EngineCloner
	{
		const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly s_Engine = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> s_Plain = new Dictionary<Type, bool>();

		internal static Object Instantiate(Object original, Transform parent, bool hasPose, Vector3 position, Quaternion rotation, bool worldSpace)
		{
			GameObject srcRoot = original as GameObject;
			if ((object)srcRoot == null && original is Component)
				srcRoot = ((Component)original).m_GameObject;
			if ((object)srcRoot == null)
				return CloneAsset(original);

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneHierarchy(srcRoot, null, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs)
				CopyFields(p.Key, p.Value, map);
			root.m_Name = srcRoot.m_Name + "(Clone)";

			// into the scene, then placed like Unity
			EngineLoop.SetAssetRecursive(root, false);
			Transform rt = root.m_Transform;
			if ((object)parent != null)
			{
				if (parent.gameObject.m_IsAsset)
					EngineLoop.SetAssetRecursive(root, true);
				rt.m_Parent = parent;
				parent.m_Children.Add(rt);
				if (hasPose)
				{
					rt.position = position;
					rt.rotation = rotation;
				}
				else if (worldSpace)
				{
					rt.position = srcRoot.m_Transform.position;
					rt.rotation = srcRoot.m_Transform.rotation;
				}
			}
			else if (hasPose)
			{
				rt.m_LocalPosition = position;
				rt.m_LocalRotation = rotation;
			}
			EngineLoop.EnterScene(root);
			return map[original] as Object;
		}

		static GameObject CloneHierarchy(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.m_Name, true);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.hideFlags = src.hideFlags;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.isStatic = src.isStatic;
			map[src] = dst;

			Transform st = src.m_Transform, dt = dst.m_Transform;
			if (st is RectTransform)
			{
				dt.EngineBecomeRectTransform();
				dt = dst.m_Transform;
				RectTransform sr = (RectTransform)st, dr = (RectTransform)dt;
				dr.m_AnchorMin = sr.m_AnchorMin;
				dr.m_AnchorMax = sr.m_AnchorMax;
				dr.m_SizeDelta = sr.m_SizeDelta;
				dr.m_Pivot = sr.m_Pivot;
			}
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			map[st] = dt;
			if ((object)parent != null)
			{
				dt.m_Parent = parent;
				parent.m_Children.Add(dt);
			}

			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component nc = EngineTypes.CreateComponent(c.GetType());
				dst.EngineAttach(nc);
				Behaviour sb = c as Behaviour;
				if ((object)sb != null)
					((Behaviour)nc).m_Enabled = sb.m_Enabled;
				nc.hideFlags = c.hideFlags;
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (Transform child in st.m_Children)
				CloneHierarchy(child.gameObject, dt, map, pairs);
			return dst;
		}

		/// <summary>Non-GameObject assets (Material, Texture2D, ScriptableObject, ...): a memberwise copy whose arrays,
		/// lists and serializable values are copied too.</summary>
		static Object CloneAsset(Object original)
		{
			Object copy = original.EngineMemberwiseClone();
			copy.m_InstanceID = new Object().m_InstanceID;
			copy.m_Destroyed = false;
			if (copy is Component)
			{
				((Component)copy).m_GameObject = null;
				((Component)copy).m_Awoken = ((Component)copy).m_EnableCalled = ((Component)copy).m_Started = false;
			}
			copy.m_Name = original.m_Name + "(Clone)";
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			map[original] = copy;
			CopyFields(original, copy, map);
			return copy;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(GameObject);
		}

		/// <summary>Fields an Instantiate copies: every field of engine types; Unity's serialized fields of script types.</summary>
		static FieldInfo[] FieldsOf(Type type)
		{
			FieldInfo[] fields;
			if (s_Fields.TryGetValue(type, out fields))
				return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && !IsEngineBase(t); t = t.BaseType)
			{
				bool engine = t.Assembly == s_Engine;
				foreach (FieldInfo f in t.GetFields(DeclaredInstance))
				{
					if (f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					if (engine || IsSerialized(f))
						list.Add(f);
				}
			}
			fields = list.ToArray();
			s_Fields[type] = fields;
			return fields;
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
				return false;
			return IsSerializableType(f.FieldType, true);
		}

		static bool IsSerializableType(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.Assembly == s_Engine)
				return !t.IsAbstract && !t.IsInterface;
			if (t.IsArray)
				return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return allowCollection && IsSerializableType(t.GetGenericArguments()[0], false);
			if (t.IsAbstract || t.IsInterface || t.IsGenericTypeDefinition || t.Assembly == typeof(object).Assembly)
				return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
		{
			foreach (FieldInfo f in FieldsOf(src.GetType()))
			{
				bool serializedRule = f.DeclaringType.Assembly != s_Engine;
				f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, serializedRule, depth));
			}
		}

		static bool IsPlain(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
				return true;
			if (!t.IsValueType)
				return false;
			bool plain;
			if (s_Plain.TryGetValue(t, out plain))
				return plain;
			s_Plain[t] = true;
			plain = true;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!IsPlain(f.FieldType))
					plain = false;
			s_Plain[t] = plain;
			return plain;
		}

		/// <summary>Copy of one field value: Objects remapped to their copies, arrays/lists element by element,
		/// serializable values deep-copied. Like Unity, a null serialized string/array/list/class comes out empty.</summary>
		static object CopyValue(object v, Type declared, Dictionary<object, object> map, bool serializedRule, int depth)
		{
			if (v == null)
			{
				if (!serializedRule || depth > 6)
					return null;
				if (declared == typeof(string))
					return "";
				if (declared.IsArray)
					return Array.CreateInstance(declared.GetElementType(), 0);
				if (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>))
					return Activator.CreateInstance(declared);
				if (!typeof(Object).IsAssignableFrom(declared) && declared.IsClass && !declared.IsAbstract && declared.Assembly != s_Engine
					&& declared.Assembly != typeof(object).Assembly && declared.IsDefined(typeof(SerializableAttribute), false)
					&& declared.GetConstructor(Type.EmptyTypes) != null)
				{
					try
					{
						object fresh = Activator.CreateInstance(declared);
						CopyFields(fresh, fresh, map, depth + 1);
						return fresh;
					}
					catch (Exception)
					{
						return null;
					}
				}
				return null;
			}
			Type t = v.GetType();
			if (IsPlain(t))
				return v;
			Object o = v as Object;
			if ((object)o != null)
			{
				object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : v;
			}
			if (t.IsValueType)
			{
				object boxed = RuntimeHelpers.GetObjectValue(v);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(boxed, CopyValue(f.GetValue(v), f.FieldType, map, false, depth + 1));
				return boxed;
			}
			object done;
			if (map.TryGetValue(v, out done))
				return done;
			Array arr = v as Array;
			if (arr != null)
			{
				Type et = t.GetElementType();
				if (arr.Rank != 1)
				{
					Array clone = (Array)arr.Clone();
					map[v] = clone;
					return clone;
				}
				Array copy = Array.CreateInstance(et, arr.Length);
				map[v] = copy;
				if (IsPlain(et))
					Array.Copy(arr, copy, arr.Length);
				else
					for (int i = 0; i < arr.Length; i++)
						copy.SetValue(CopyValue(arr.GetValue(i), et, map, serializedRule, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = t.GetGenericArguments()[0];
				IList src = (IList)v;
				IList copy = (IList)Activator.CreateInstance(t);
				map[v] = copy;
				foreach (object e in src)
					copy.Add(CopyValue(e, et, map, serializedRule, depth + 1));
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				Type[] kv = t.GetGenericArguments();
				IDictionary src = (IDictionary)v;
				IDictionary copy = (IDictionary)Activator.CreateInstance(t);
				map[v] = copy;
				foreach (DictionaryEntry e in src)
					copy[CopyValue(e.Key, kv[0], map, false, depth + 1)] = CopyValue(e.Value, kv[1], map, false, depth + 1);
				return copy;
			}
			bool deep = t.IsClass && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
				&& (t.Assembly == s_Engine || t.IsDefined(typeof(SerializableAttribute), false));
			if (!deep || depth > 6)
				return v;
			object obj;
			if (t.Assembly == s_Engine)
			{
				obj = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = obj;
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(DeclaredInstance))
						if (!f.IsLiteral)
							f.SetValue(obj, CopyValue(f.GetValue(v), f.FieldType, map, false, depth + 1));
			}
			else
			{
				// a [Serializable] script class: constructed, then its serialized fields copied
				obj = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				map[v] = obj;
				CopyFields(v, obj, map, depth + 1);
			}
			return obj;
		}
	}
}
