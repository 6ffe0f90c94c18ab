// Stand-in for the NGUI event delegate (not the original): a target script and method name called by reflection, or a plain callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	/// <summary>The objects set up for the method's parameters, in order (a view sets them, as the editor does).</summary>
	public UnityEngine.Object[] parameters;

	Callback callback;

	public EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	/// <summary>Calls the callback, or the named method on the target with the parameters set up (else default values).</summary>
	public bool Execute()
	{
		if (callback != null)
		{
			callback();
			return true;
		}
		if (target == null || string.IsNullOrEmpty(methodName))
		{
			return false;
		}
		MethodInfo method = FindMethod(target.GetType(), methodName);
		if (method == null)
		{
			Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
			return false;
		}
		ParameterInfo[] infos = method.GetParameters();
		object[] values = new object[infos.Length];
		for (int i = 0; i < infos.Length; i++)
		{
			Type type = infos[i].ParameterType;
			if (parameters != null && i < parameters.Length && type.IsInstanceOfType(parameters[i]))
				values[i] = parameters[i];
			else
				values[i] = infos[i].HasDefaultValue ? infos[i].DefaultValue : (type.IsValueType ? Activator.CreateInstance(type) : null);
		}
		try
		{
			method.Invoke(target, values);
		}
		catch (TargetInvocationException e)
		{
			if (e.InnerException == null) throw;
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		return true;
	}

	/// <summary>Runs every delegate of the list in order (the list may change while it runs).</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
			}
		}
	}

	static MethodInfo FindMethod(Type type, string name)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null; t = t.BaseType)
		{
			MethodInfo best = null;
			foreach (MethodInfo m in t.GetMethods(flags))
			{
				if (m.Name == name && (best == null || m.GetParameters().Length < best.GetParameters().Length))
				{
					best = m;
				}
			}
			if (best != null)
			{
				return best;
			}
		}
		return null;
	}

	public override string ToString()
	{
		if (callback != null)
		{
			return callback.Method.Name;
		}
		return target != null ? target.GetType().Name + "." + methodName : "<empty>";
	}
}
