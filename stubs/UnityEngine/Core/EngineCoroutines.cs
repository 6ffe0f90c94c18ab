// Stand-in for the Unity engine: the coroutine scheduler (yield null, WaitForSeconds, fixed update, end of frame, nested IEnumerator, Coroutine, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class EngineCoroutines
	{
		internal const int WaitNextFrame = 0, WaitSeconds = 1, WaitFixed = 2, WaitEndOfFrame = 3, WaitCoroutine = 4, WaitAsync = 5;

		static readonly List<Coroutine> s_All = new List<Coroutine>();

		internal static bool CanStart(MonoBehaviour owner)
		{
			GameObject go = owner.m_GameObject;
			if (owner.m_Destroyed)
				return false;
			if ((object)go != null && (!go.activeInHierarchy || go.m_IsAsset))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + go.name + "' is inactive!");
				return false;
			}
			return true;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!CanStart(owner))
				return null;
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			co.m_MethodName = methodName;
			co.m_Stack.Add(routine);
			s_All.Add(co);
			Step(co);
			return co;
		}

		/// <summary>Runs the coroutine until its next yield and records what it waits for.</summary>
		static void Step(Coroutine co)
		{
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack[co.m_Stack.Count - 1];
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e, co.m_Owner);
					Finish(co);
					return;
				}
				if (co.m_Done)
					return;
				if (!more)
				{
					co.m_Stack.RemoveAt(co.m_Stack.Count - 1);
					if (co.m_Stack.Count == 0)
					{
						Finish(co);
						return;
					}
					continue;
				}
				object y = top.Current;
				co.m_WaitFor = null;
				co.m_WaitFrame = Time.frameCount;
				if (y is IEnumerator && !co.m_Stack.Contains((IEnumerator)y))
				{
					co.m_Stack.Add((IEnumerator)y);
					continue;
				}
				if (y is WaitForSeconds)
				{
					co.m_WaitKind = WaitSeconds;
					co.m_WaitUntil = (Time.s_InFixedStep ? Time.s_FixedTime : Time.s_Time) + ((WaitForSeconds)y).m_Seconds;
				}
				else if (y is WaitForFixedUpdate)
				{
					co.m_WaitKind = WaitFixed;
					co.m_WaitFrame = Time.s_FixedStep;
				}
				else if (y is WaitForEndOfFrame)
					co.m_WaitKind = WaitEndOfFrame;
				else if (y is Coroutine && !((Coroutine)y).m_Done)
				{
					Coroutine other = (Coroutine)y;
					co.m_WaitKind = WaitCoroutine;
					co.m_WaitFor = other;
					if (other.m_Waiters == null)
						other.m_Waiters = new List<Coroutine>();
					other.m_Waiters.Add(co);
				}
				else if (y is AsyncOperation && !((AsyncOperation)y).isDone)
				{
					co.m_WaitKind = WaitAsync;
					co.m_WaitFor = y;
				}
				else
					co.m_WaitKind = WaitNextFrame;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			if (co.m_Done)
				return;
			co.m_Done = true;
			co.m_Stack.Clear();
			List<Coroutine> waiters = co.m_Waiters;
			co.m_Waiters = null;
			if (waiters == null)
				return;
			foreach (Coroutine w in waiters)
				if (!w.m_Done && ReferenceEquals(w.m_WaitFor, co))
				{
					w.m_WaitFor = null;
					Step(w);
				}
		}

		/// <summary>Resumes the coroutines waiting at this point of the frame (WaitNextFrame covers null,
		/// WaitForSeconds and AsyncOperation after Update; WaitFixed after each fixed step; WaitEndOfFrame at the end).</summary>
		internal static void Resume(int point)
		{
			if (s_All.Count == 0)
				return;
			foreach (Coroutine co in s_All.ToArray())
			{
				if (co.m_Done)
					continue;
				if (!OwnerRunning(co))
				{
					Finish(co);
					continue;
				}
				bool go;
				switch (co.m_WaitKind)
				{
					case WaitNextFrame: go = point == WaitNextFrame && co.m_WaitFrame < Time.frameCount; break;
					case WaitSeconds: go = point == WaitNextFrame && co.m_WaitFrame < Time.frameCount && Time.s_Time >= co.m_WaitUntil - 1e-6; break;
					case WaitAsync: go = point == WaitNextFrame && ((AsyncOperation)co.m_WaitFor).isDone; break;
					case WaitFixed: go = point == WaitFixed && co.m_WaitFrame < Time.s_FixedStep + 1; break;
					case WaitEndOfFrame: go = point == WaitEndOfFrame; break;
					default: go = false; break;
				}
				if (go)
					Step(co);
			}
		}

		static bool OwnerRunning(Coroutine co)
		{
			MonoBehaviour mb = co.m_Owner;
			if (mb.m_Destroyed)
				return false;
			GameObject go = mb.m_GameObject;
			return (object)go == null || go.activeInHierarchy;
		}

		internal static void Stop(Coroutine co)
		{
			if (co != null)
				Finish(co);
		}

		internal static void StopByName(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in s_All.ToArray())
				if (!co.m_Done && ReferenceEquals(co.m_Owner, owner) && co.m_MethodName != null && co.m_MethodName == methodName)
					Finish(co);
		}

		internal static void StopByRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in s_All.ToArray())
				if (!co.m_Done && ReferenceEquals(co.m_Owner, owner) && ReferenceEquals(co.m_Routine, routine))
					Finish(co);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			if (s_All.Count == 0)
				return;
			foreach (Coroutine co in s_All.ToArray())
				if (!co.m_Done && ReferenceEquals(co.m_Owner, owner))
					Finish(co);
		}

		internal static void Sweep()
		{
			s_All.RemoveAll(c => c.m_Done);
		}

		internal static void Clear()
		{
			foreach (Coroutine co in s_All)
			{
				co.m_Done = true;
				co.m_Waiters = null;
			}
			s_All.Clear();
		}
	}
}
