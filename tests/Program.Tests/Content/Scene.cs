using System;
using UnityEngine;

namespace Program.Tests.Content
{
	/// <summary>The editor's part for the content tests: cameras, tappable boxes, action items, cutscenes,
	/// and the player's taps and drags on them.</summary>
	static class Scene
	{
		/// <summary>A camera tagged MainCamera at a position looking along +z, or straight down when topDown.</summary>
		public static Camera Cam(Vector3 position = default(Vector3), bool topDown = false)
		{
			GameObject go = new GameObject("Main Camera");
			go.tag = "MainCamera";
			go.transform.position = position;
			if (topDown)
				go.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			return go.AddComponent<Camera>();
		}

		/// <summary>An orthographic camera (tagged MainCamera unless said otherwise), 10 units in front of the z = 0 plane at (x, y).</summary>
		public static Camera OrthoCam(float x = 0f, float y = 0f, string tag = "MainCamera")
		{
			GameObject go = new GameObject("Camera");
			go.tag = tag;
			go.transform.position = new Vector3(x, y, -10f);
			Camera cam = go.AddComponent<Camera>();
			cam.orthographic = true;
			return cam;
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

		/// <summary>An object with a unit box collider at (x, y, 0), optionally with a tag and under a parent.</summary>
		public static GameObject Box(string name, float x, float y, string tag = null, GameObject parent = null)
		{
			GameObject go = Box(name, new Vector3(x, y, 0f), parent != null ? parent.transform : null);
			if (tag != null)
				go.tag = tag;
			return go;
		}

		public static GameObject Tagged(string name, string tag)
		{
			GameObject go = new GameObject(name);
			go.tag = tag;
			return go;
		}

		/// <summary>A bare object; an inactive one stands for a cutscene before a controller plays it.</summary>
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

		/// <summary>A bare point of the scene at a position, optionally under a parent.</summary>
		public static Transform Point(string name, Vector3 position, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent;
			go.transform.position = position;
			return go.transform;
		}

		/// <summary>A bare point "Point" at (x, y, 0) (to drag to).</summary>
		public static GameObject At(float x, float y)
		{
			return Point("Point", new Vector3(x, y, 0f)).gameObject;
		}

		public static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f)
		{
			return Point(name, new Vector3(x, y, 0f), parent.transform).gameObject;
		}

		/// <summary>An action item (CbActionItem_DisableObjects, no delay): once it plays, its marker is hidden.</summary>
		public static GameObject Action(string name, out GameObject marker)
		{
			GameObject go = new GameObject(name);
			marker = new GameObject(name + "Marker");
			go.AddComponent<CbActionItem_DisableObjects>().obj_Disables = new GameObject[] { marker };
			return go;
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

		/// <summary>An action item that switches itself off when ActionStart reaches it (a project receiver).</summary>
		public static GameObject Reactor(string name)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<DisableObjectForSendDelay>().time_delay = 0f;
			return go;
		}

		/// <summary>A switched-off cutscene (CutsceneMgr) that plays for a while and, when a target is given,
		/// sends it a message as it ends, the way the scenes hand the game back to its controller.</summary>
		public static GameObject Cutscene(string name, GameObject target = null, string message = null, float seconds = 0.5f)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			CutsceneMgr cutscene = go.AddComponent<CutsceneMgr>();
			cutscene.endTime = seconds;
			cutscene.notes = new Note[0];
			if (target != null)
			{
				Note note = new Note();
				note.Time = seconds;
				note.Step = new CutsceneStep { action = CutsceneStep.Action.SendMessage, target = target, actionName = message };
				cutscene.notes = new Note[] { note };
			}
			return go;
		}

		public static GameObject[] Cutscenes(string name, int n)
		{
			GameObject[] a = new GameObject[n];
			for (int i = 0; i < n; i++)
				a[i] = Cutscene(name + i);
			return a;
		}

		/// <summary>The first active scene of the array, or null.</summary>
		public static GameObject Playing(GameObject[] scenes)
		{
			foreach (GameObject s in scenes)
				if (s.activeSelf)
					return s;
			return null;
		}

		/// <summary>A cutscene ends: it switches itself off.</summary>
		public static void End(GameObject scene)
		{
			scene.SetActive(false);
			EngineLoop.RunFrames(2);
		}

		public static AudioSource Sound(string name = "Sound", GameObject parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent.transform;
			return go.AddComponent<AudioSource>();
		}

		/// <summary>A source with a (blank, one-second) clip, slowed down so that it plays for that many seconds.</summary>
		public static AudioSource Song(float seconds)
		{
			AudioSource song = Sound("Song");
			song.clip = Resources.Load<AudioClip>("Sound/Song");
			song.pitch = 1f / seconds;
			return song;
		}

		public static Animator Led(string name)
		{
			return new GameObject(name).AddComponent<Animator>();
		}

		/// <summary>Where the camera shows a point of the world on the screen.</summary>
		public static Vector2 Screen(Camera cam, Vector3 world)
		{
			Vector3 p = cam.WorldToScreenPoint(world);
			return new Vector2(p.x, p.y);
		}

		public static Vector2 Screen(Camera cam, GameObject go)
		{
			return Screen(cam, go.transform.position);
		}

		/// <summary>Taps the object as the player would, through the camera, and lets the down and up frames
		/// (and the given number of frames in all) pass.</summary>
		public static void Tap(Camera cam, GameObject go, int frames = 2)
		{
			Input.Tap(Screen(cam, go));
			EngineLoop.RunFrames(frames);
		}

		/// <summary>Taps the object where the main camera shows it and lets the two input frames run.</summary>
		public static void Tap(GameObject go)
		{
			Tap(Camera.main, go);
		}

		/// <summary>Presses on the first object, drags over the others in turn (a frame each) and lets go.</summary>
		public static void Drag(Camera cam, params GameObject[] path)
		{
			DragWith(cam, 1, 1, path);
		}

		/// <summary>Like Drag, but waits two frames after the press and three on each object on the way.</summary>
		public static void DragSlowly(Camera cam, params GameObject[] path)
		{
			DragWith(cam, 2, 3, path);
		}

		static void DragWith(Camera cam, int pressFrames, int stepFrames, GameObject[] path)
		{
			Input.PointerDown(Screen(cam, path[0]));
			EngineLoop.RunFrames(pressFrames);
			for (int i = 1; i < path.Length; i++)
			{
				Input.PointerMove(Screen(cam, path[i]));
				EngineLoop.RunFrames(stepFrames);
			}
			Input.PointerUp();
			EngineLoop.RunFrames(2);
		}

		/// <summary>Lets frames pass until the condition holds (or the seconds run out); says whether it holds.</summary>
		public static bool RunUntil(Func<bool> done, float seconds = 5f)
		{
			float end = Time.time + seconds;
			bool reached;
			while (!(reached = done()) && Time.time < end)
				EngineLoop.RunFrames(1);
			return reached;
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
