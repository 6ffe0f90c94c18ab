using UnityEngine;

namespace Program.Tests.Content.Jobs45to66
{
	/// <summary>The editor's part for these games: a camera, tappable boxes, and taps on them.</summary>
	static class Scene
	{
		/// <summary>An orthographic camera tagged MainCamera, 10 units in front of the z = 0 plane at (x, y).</summary>
		public static Camera Cam(float x = 0f, float y = 0f, string tag = "MainCamera")
		{
			GameObject go = new GameObject("Camera");
			go.tag = tag;
			go.transform.position = new Vector3(x, y, -10f);
			Camera cam = go.AddComponent<Camera>();
			cam.orthographic = true;
			return cam;
		}

		/// <summary>An object with a box collider (size 1) at a position, with a tag.</summary>
		public static GameObject Box(string name, float x, float y, string tag = null, GameObject parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent.transform;
			go.transform.position = new Vector3(x, y, 0f);
			go.AddComponent<BoxCollider>();
			if (tag != null)
				go.tag = tag;
			return go;
		}

		public static GameObject Obj(string name, bool active = true)
		{
			GameObject go = new GameObject(name);
			go.SetActive(active);
			return go;
		}

		/// <summary>A bare point of the scene (to drag to).</summary>
		public static GameObject At(float x, float y)
		{
			GameObject go = new GameObject("Point");
			go.transform.position = new Vector3(x, y, 0f);
			return go;
		}

		public static GameObject[] Objs(string name, int n, bool active = false)
		{
			GameObject[] a = new GameObject[n];
			for (int i = 0; i < n; i++)
				a[i] = Obj(name + i, active);
			return a;
		}

		/// <summary>An action item (CbActionItem_DisableObjects, no delay): once it plays, its marker is hidden.</summary>
		public static GameObject Action(string name, out GameObject marker)
		{
			GameObject go = new GameObject(name);
			marker = new GameObject(name + "Marker");
			CbActionItem_DisableObjects item = go.AddComponent<CbActionItem_DisableObjects>();
			item.obj_Disables = new GameObject[] { marker };
			return go;
		}

		public static AudioSource Sound(string name = "Sound")
		{
			return new GameObject(name).AddComponent<AudioSource>();
		}

		public static Vector2 Point(Camera cam, GameObject go)
		{
			Vector3 p = cam.WorldToScreenPoint(go.transform.position);
			return new Vector2(p.x, p.y);
		}

		/// <summary>Taps the object as the player would and lets the down and up frames pass.</summary>
		public static void Tap(Camera cam, GameObject go)
		{
			Input.Tap(Point(cam, go));
			EngineLoop.RunFrames(2);
		}

		/// <summary>Presses on the first object, drags over the others in turn and lets go.</summary>
		public static void Drag(Camera cam, params GameObject[] path)
		{
			Input.PointerDown(Point(cam, path[0]));
			EngineLoop.RunFrames(1);
			for (int i = 1; i < path.Length; i++)
			{
				Input.PointerMove(Point(cam, path[i]));
				EngineLoop.RunFrames(1);
			}
			Input.PointerUp();
			EngineLoop.RunFrames(2);
		}
	}
}
