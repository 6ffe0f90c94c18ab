using UnityEngine;

namespace Program.Tests.Content.Jobs77to85
{
	/// <summary>The editor's part for these games: cameras, boxes, points, the player's finger.</summary>
	static class Scene
	{
		/// <summary>A camera at a position looking along +z, or straight down when topDown.</summary>
		public static Camera Cam(Vector3 position, bool topDown = false)
		{
			GameObject go = new GameObject("Main Camera");
			go.tag = "MainCamera";
			go.transform.position = position;
			if (topDown)
				go.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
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

		public static GameObject Hidden(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		public static GameObject[] Hiddens(string name, int count)
		{
			GameObject[] list = new GameObject[count];
			for (int i = 0; i < count; i++)
				list[i] = Hidden(name + i);
			return list;
		}

		/// <summary>An action item that switches itself off when ActionStart reaches it (a project receiver).</summary>
		public static GameObject Reactor(string name)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<DisableObjectForSendDelay>().time_delay = 0f;
			return go;
		}

		public static Transform Point(string name, Vector3 position, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent;
			go.transform.position = position;
			return go.transform;
		}

		public static AudioSource Sound(string name)
		{
			return new GameObject(name).AddComponent<AudioSource>();
		}

		public static Vector2 Screen(Camera cam, Vector3 world)
		{
			Vector3 p = cam.WorldToScreenPoint(world);
			return new Vector2(p.x, p.y);
		}

		/// <summary>The player taps the object through the camera and the game reads it in the next frames.</summary>
		public static void Tap(Camera cam, GameObject target)
		{
			Input.Tap(Screen(cam, target.transform.position));
			EngineLoop.RunFrames(3);
		}

		/// <summary>Runs frames until the condition holds (at most the given seconds).</summary>
		public static void RunUntil(System.Func<bool> done, float seconds = 5f)
		{
			float end = Time.time + seconds;
			while (!done() && Time.time < end)
				EngineLoop.RunFrames(1);
		}
	}
}
