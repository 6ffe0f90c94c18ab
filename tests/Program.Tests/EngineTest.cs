using System;
using UnityEngine;

namespace Program.Tests
{
	/// <summary>Every test starts from an empty engine: no objects, time 0, fresh prefs and input.</summary>
	public abstract class EngineTest : IDisposable
	{
		static EngineTest()
		{
			// Each test run keeps its prefs and data in a folder of its own.
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "program-tests-" + Environment.ProcessId);
			Environment.SetEnvironmentVariable("UNITY_DATA_PATH", folder);
			Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", System.IO.Path.Combine(folder, "playerprefs.txt"));
		}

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
