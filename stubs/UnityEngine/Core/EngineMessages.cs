// Stand-in for the Unity engine: script messages by reflection (lifecycle methods, SendMessage) and type lookup by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class EngineMessages
	{
		internal const int AwakeIndex = 0, OnEnableIndex = 1, StartIndex = 2, UpdateIndex = 3, LateUpdateIndex = 4,
			FixedUpdateIndex = 5, OnDisableIndex = 6, OnDestroyIndex = 7, OnGUIIndex = 8;
		static readonly string[] s_LifecycleNames = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "FixedUpdate", "OnDisable", "OnDestroy", "OnGUI" };

		static readonly Dictionary<Type, MethodInfo[]> s_Lifecycle = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_ByName = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsScriptType(Type t)
		{
			return t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly;
		}

		/// <summary>Instance methods of that name with 0 or 1 parameter, most derived first (public or not, bases too).</summary>
		internal static MethodInfo[] Candidates(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!s_ByName.TryGetValue(type, out byName))
				s_ByName[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; IsScriptType(t); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(DeclaredInstance))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
						continue;
					bool hidden = false;
					foreach (MethodInfo prev in list)
						if (SameSignature(prev, m))
							hidden = true;
					if (!hidden)
						list.Add(m);
				}
			found = list.ToArray();
			byName[name] = found;
			return found;
		}

		static bool SameSignature(MethodInfo a, MethodInfo b)
		{
			ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
			return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
		}

		/// <summary>The method a message with this value would call: a 1-parameter one accepting the value, else a parameterless one.</summary>
		internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
		{
			MethodInfo[] cands = Candidates(type, name);
			if (cands.Length == 0)
				return null;
			if (hasValue)
				foreach (MethodInfo m in cands)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && Accepts(m, value))
						return m;
				}
			foreach (MethodInfo m in cands)
				if (m.GetParameters().Length == 0)
					return m;
			if (!hasValue)
				return cands[0];
			return null;
		}

		static bool Accepts(MethodInfo m, object value)
		{
			Type t = m.GetParameters()[0].ParameterType;
			if (value == null)
				return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
			// as reflection's invoke, primitives widen (int to float and the like)
			return Type.DefaultBinder.SelectMethod(BindingFlags.Default, new MethodBase[] { m }, new[] { value.GetType() }, null) != null;
		}

		internal static object[] ArgsFor(MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0)
				return null;
			Type pt = ps[0].ParameterType;
			if (value == null && pt.IsValueType)
				value = Activator.CreateInstance(pt);
			return new object[] { value };
		}

		/// <summary>Calls a script method; an exception is logged like Unity and the caller goes on.</summary>
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e, target as Object);
				return null;
			}
		}

		internal static void CallLifecycle(MonoBehaviour mb, int index)
		{
			MethodInfo[] methods;
			Type type = mb.GetType();
			if (!s_Lifecycle.TryGetValue(type, out methods))
			{
				methods = new MethodInfo[s_LifecycleNames.Length];
				for (int i = 0; i < methods.Length; i++)
					foreach (MethodInfo m in Candidates(type, s_LifecycleNames[i]))
						if (m.GetParameters().Length == 0)
						{
							methods[i] = m;
							break;
						}
				s_Lifecycle[type] = methods;
			}
			MethodInfo method = methods[index];
			if (method != null)
			{
				object r = Call(mb, method, null);
				if (index == StartIndex && r is IEnumerator)
					EngineCoroutines.Start(mb, (IEnumerator)r, null);
			}
			// UnityScript's Main (the script's top-level code) runs right after Start, as a coroutine when it yields.
			if (index == StartIndex)
				foreach (MethodInfo m in Candidates(type, "Main"))
					if (m.GetParameters().Length == 0)
					{
						object main = Call(mb, m, null);
						if (main is IEnumerator)
							EngineCoroutines.Start(mb, (IEnumerator)main, null);
						break;
					}
		}

		internal static void CallIfPresent(object target, string name)
		{
			foreach (MethodInfo m in Candidates(target.GetType(), name))
				if (m.GetParameters().Length == 0)
				{
					Call(target, m, null);
					return;
				}
		}

		/// <summary>SendMessage on one GameObject: every MonoBehaviour with such a method (enabled or not) gets it.
		/// Returns how many received it. Inactive objects get no messages.</summary>
		internal static int Send(GameObject go, string methodName, object value)
		{
			if (go.m_Destroyed || !go.activeInHierarchy)
				return 0;
			int received = 0;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed)
					continue;
				MethodInfo m = FindMethod(mb.GetType(), methodName, value, value != null);
				if (m == null)
				{
					if (Candidates(mb.GetType(), methodName).Length > 0)
					{
						received++;
						Debug.LogError("Failed to call function " + methodName + " of class " + mb.GetType().Name + "\nCalling function " + methodName + " with wrong type (" + value.GetType().Name + ")");
					}
					continue;
				}
				received++;
				object r = Call(mb, m, ArgsFor(m, value));
				IEnumerator routine = r as IEnumerator;
				if (routine != null)
					mb.StartCoroutine(routine);
			}
			return received;
		}
	}

	internal static class EngineTypes
	{
		static readonly Dictionary<string, Type> s_Index = new Dictionary<string, Type>();
		static int s_IndexedAssemblies = -1;

		internal static Type FindComponentType(string name) { return FindType(name, typeof(Component)); }

		/// <summary>A type by class name (or full name) over all loaded assemblies.</summary>
		internal static Type FindType(string name, Type baseType)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			Type t;
			if (!s_Index.TryGetValue(name, out t))
			{
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				if (assemblies.Length != s_IndexedAssemblies)
				{
					s_IndexedAssemblies = assemblies.Length;
					foreach (Assembly a in assemblies)
					{
						Type[] types;
						try { types = a.GetTypes(); }
						catch (ReflectionTypeLoadException e) { types = e.Types; }
						catch (Exception) { continue; }
						foreach (Type x in types)
						{
							if (x == null || !typeof(Object).IsAssignableFrom(x))
								continue;
							if (x.FullName != null && !s_Index.ContainsKey(x.FullName))
								s_Index[x.FullName] = x;
							if (!s_Index.ContainsKey(x.Name) || (x.Namespace == null && s_Index[x.Name].Namespace != null))
								s_Index[x.Name] = x;
						}
					}
				}
				s_Index.TryGetValue(name, out t);
			}
			return t != null && baseType.IsAssignableFrom(t) ? t : null;
		}

		internal static Component CreateComponent(Type t) { return (Component)CreateObject(t); }

		internal static Object CreateObject(Type t)
		{
			try
			{
				return (Object)Activator.CreateInstance(t, true);
			}
			catch (MissingMethodException)
			{
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			Object o = (Object)RuntimeHelpers.GetUninitializedObject(t);
			o.m_InstanceID = new Object().m_InstanceID;
			o.m_Name = "";
			return o;
		}

		internal static Component[] ToArray(Type type, List<Component> list)
		{
			Component[] arr = typeof(Component).IsAssignableFrom(type) ? (Component[])Array.CreateInstance(type, list.Count) : new Component[list.Count];
			list.CopyTo(arr);
			return arr;
		}

		internal static T[] ToArrayOf<T>(List<Component> list)
		{
			T[] arr = new T[list.Count];
			for (int i = 0; i < arr.Length; i++)
				arr[i] = (T)(object)list[i];
			return arr;
		}
	}
}
