using UnityEngine;

namespace Program.Tests.Content.Jobs23to44
{
	/// <summary>The editor's part for these games: a camera, tappable boxes, action items, and taps and drags on them.</summary>
	static class Scene
	{
		/// <summary>An orthographic camera tagged MainCamera, 10 units in front of the z = 0 plane.</summary>
		public static Camera Cam()
		{
			GameObject go = new GameObject("Camera");
			go.tag = "MainCamera";
			go.transform.position = new Vector3(0f, 0f, -10f);
			Camera cam = go.AddComponent<Camera>();
			cam.orthographic = true;
			return cam;
		}

		/// <summary>An object with a box collider (size 1) at (x, y, 0).</summary>
		public static GameObject Box(string name, float x, float y)
		{
			GameObject go = new GameObject(name);
			go.transform.position = new Vector3(x, y, 0f);
			go.AddComponent<BoxCollider>();
			return go;
		}

		public static GameObject Obj(string name, bool active = true)
		{
			GameObject go = new GameObject(name);
			go.SetActive(active);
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
			go.AddComponent<CbActionItem_DisableObjects>().obj_Disables = new GameObject[] { marker };
			return go;
		}

		public static AudioSource Sound(string name = "Sound")
		{
			return new GameObject(name).AddComponent<AudioSource>();
		}

		/// <summary>A source with a (blank, one-second) clip, slowed down so that it plays for that many seconds.</summary>
		public static AudioSource Song(float seconds)
		{
			AudioSource song = Sound("Song");
			song.clip = Resources.Load<AudioClip>("Sound/Song");
			song.pitch = 1f / seconds;
			return song;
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

		/// <summary>Presses on the first object, drags over the others in turn (a few frames each) and lets go.</summary>
		public static void Drag(Camera cam, params GameObject[] path)
		{
			Input.PointerDown(Point(cam, path[0]));
			EngineLoop.RunFrames(2);
			for (int i = 1; i < path.Length; i++)
			{
				Input.PointerMove(Point(cam, path[i]));
				EngineLoop.RunFrames(3);
			}
			Input.PointerUp();
			EngineLoop.RunFrames(2);
		}
	}

	/// <summary>Stands for receivers that the project does not have (character actions, note creators): records what arrives.</summary>
	public class MessageSpy : MonoBehaviour
	{
		public readonly System.Collections.Generic.List<string> received = new System.Collections.Generic.List<string>();

		void PlayAction() { received.Add("PlayAction"); }
		void SetSuccessStep() { received.Add("SetSuccessStep"); }
		void ZoomInOut() { received.Add("ZoomInOut"); }
	}
}
