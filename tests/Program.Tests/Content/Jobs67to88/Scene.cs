using UnityEngine;

namespace Program.Tests.Content.Jobs67to88
{
	/// <summary>The editor's part for these games: cameras, tappable objects, cutscene stand-ins.</summary>
	static class Scene
	{
		/// <summary>A camera at the origin looking along +z (the games raycast through it).</summary>
		public static Camera Cam(string name = "Main Camera")
		{
			GameObject go = new GameObject(name);
			go.tag = "MainCamera";
			return go.AddComponent<Camera>();
		}

		/// <summary>An object with a unit box collider at a position, optionally under a parent.</summary>
		public static GameObject Box(string name, Vector3 position, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent;
			go.transform.position = position;
			go.AddComponent<BoxCollider>();
			return go;
		}

		/// <summary>An inactive "scene" object, as a cutscene is before a controller plays it.</summary>
		public static GameObject Cut(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		public static GameObject[] Cuts(string name, int count)
		{
			GameObject[] scenes = new GameObject[count];
			for (int i = 0; i < count; i++)
				scenes[i] = Cut(name + i);
			return scenes;
		}

		/// <summary>An action item that switches itself off when ActionStart reaches it (a project receiver).</summary>
		public static GameObject Reactor(string name)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<DisableObjectForSendDelay>().time_delay = 0f;
			return go;
		}

		public static Transform Point(string name, Vector3 position)
		{
			GameObject go = new GameObject(name);
			go.transform.position = position;
			return go.transform;
		}

		public static AudioSource Sound(string name)
		{
			return new GameObject(name).AddComponent<AudioSource>();
		}

		/// <summary>The first active scene of the array, or null.</summary>
		public static GameObject Playing(GameObject[] scenes)
		{
			foreach (GameObject s in scenes)
				if (s.activeSelf)
					return s;
			return null;
		}

		/// <summary>The player taps the object through the camera and the game reads it in the next frames.</summary>
		public static void Tap(Camera cam, GameObject target)
		{
			Vector3 p = cam.WorldToScreenPoint(target.transform.position);
			Input.Tap(new Vector2(p.x, p.y));
			EngineLoop.RunFrames(3);
		}

		/// <summary>Runs frames until the condition holds (at most the given seconds).</summary>
		public static void RunUntil(System.Func<bool> done, float seconds = 5f)
		{
			float end = Time.time + seconds;
			while (!done() && Time.time < end)
				EngineLoop.RunFrames(1);
		}

		/// <summary>A cutscene ends: it switches itself off.</summary>
		public static void End(GameObject scene)
		{
			scene.SetActive(false);
			EngineLoop.RunFrames(2);
		}
	}
}
