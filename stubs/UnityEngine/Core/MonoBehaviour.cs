// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke timers, print) and ScriptableObject.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public partial class MonoBehaviour
	{
		public bool useGUILayout { get; set; } = true;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine couldn't be started because the routine is null");
				return null;
			}
			return EngineCoroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineMessages.FindMethod(GetType(), methodName, value, value != null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!EngineCoroutines.CanStart(this))
				return null;
			object r = EngineMessages.Call(this, m, EngineMessages.ArgsFor(m, value));
			IEnumerator routine = r as IEnumerator;
			if (routine == null)
				return null;
			return EngineCoroutines.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { EngineCoroutines.StopByName(this, methodName); }

		public void StopCoroutine(IEnumerator routine) { EngineCoroutines.StopByRoutine(this, routine); }

		public void StopCoroutine(Coroutine routine) { EngineCoroutines.Stop(routine); }

		public void StopAllCoroutines() { EngineCoroutines.StopAll(this); }

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }

		public bool IsInvoking() { return EngineLoop.IsInvoking(this, null); }

		public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public partial class ScriptableObject
	{
		public static ScriptableObject CreateInstance(string className)
		{
			Type t = EngineTypes.FindType(className, typeof(ScriptableObject));
			if (t == null)
			{
				Debug.LogError("Instance of " + className + " couldn't be created because there is no script with that name.");
				return null;
			}
			return CreateInstance(t);
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)EngineTypes.CreateObject(type);
			EngineMessages.CallIfPresent(so, "Awake");
			EngineMessages.CallIfPresent(so, "OnEnable");
			return so;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}
}
