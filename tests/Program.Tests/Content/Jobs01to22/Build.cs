using UnityEngine;

namespace Program.Tests.Content.Jobs01to22
{
	/// <summary>The editor's part for these tests: a main camera and tappable boxes.</summary>
	static class Build
	{
		public static Camera MainCamera()
		{
			GameObject go = new GameObject("Main Camera");
			go.tag = "MainCamera";
			go.transform.position = new Vector3(0f, 0f, -10f);
			return go.AddComponent<Camera>();
		}

		public static GameObject Box(string name, Vector3 position)
		{
			GameObject go = new GameObject(name);
			go.transform.position = position;
			go.AddComponent<BoxCollider>();
			return go;
		}

		public static GameObject Tagged(string name, string tag)
		{
			GameObject go = new GameObject(name);
			go.tag = tag;
			return go;
		}

		/// <summary>Taps an object where the main camera shows it and lets the two input frames run.</summary>
		public static void Tap(GameObject go)
		{
			Input.Tap(Camera.main.WorldToScreenPoint(go.transform.position));
			EngineLoop.RunFrames(2);
		}

		/// <summary>An object that hides its targets when it receives ActionStart (after delay seconds).</summary>
		public static GameObject Hider(string name, float delay, params GameObject[] targets)
		{
			GameObject go = new GameObject(name);
			CbActionItem_DisableObjects item = go.AddComponent<CbActionItem_DisableObjects>();
			item.delayTime = delay;
			item.obj_Disables = targets;
			return go;
		}
	}
}
