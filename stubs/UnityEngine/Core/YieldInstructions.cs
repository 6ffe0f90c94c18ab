// Stand-in for the Unity engine: what a coroutine can yield (WaitForSeconds, end of frame, fixed update, Coroutine, AsyncOperation, CustomYieldInstruction).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class WaitForSeconds
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed partial class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal readonly List<IEnumerator> m_Stack = new List<IEnumerator>();
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		// what it waits for
		internal int m_WaitKind;
		internal int m_WaitFrame;
		internal double m_WaitUntil;
		internal object m_WaitFor;
		internal List<Coroutine> m_Waiters;

		internal Coroutine() { }
	}

	public partial class AsyncOperation
	{
		internal bool m_IsDone;
		internal float m_Progress;
		bool m_AllowSceneActivation = true;

		public bool isDone { get { return m_IsDone; } }

		public float progress { get { return m_Progress; } }

		public int priority { get; set; }

		public bool allowSceneActivation
		{
			get { return m_AllowSceneActivation; }
			set { m_AllowSceneActivation = value; }
		}
	}

	public abstract partial class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext() { return keepWaiting; }

		public virtual void Reset() { }
	}
}
