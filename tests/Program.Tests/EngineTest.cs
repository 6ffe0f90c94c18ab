using System;
using UnityEngine;

namespace Program.Tests
{
	/// <summary>Every test starts from an empty engine: no objects, time 0, fresh prefs and input.</summary>
	public abstract class EngineTest : IDisposable
	{
		protected EngineTest()
		{
			Environment.SetEnvironmentVariable("UNITY_LOG", "0");
			EngineLoop.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
		}
	}
}
