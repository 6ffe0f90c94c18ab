using System;
using UnityEngine;

namespace Program.Tests.Content.Jobs62to65
{
	/// <summary>The editor's part for the quiz shows: cutscenes that end with a message, and waiting on the game.</summary>
	static class Stage
	{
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

		public static AudioSource Sound(string name, GameObject parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent.transform;
			return go.AddComponent<AudioSource>();
		}

		public static Animator Led(string name)
		{
			return new GameObject(name).AddComponent<Animator>();
		}

		public static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.position = new Vector3(x, y, 0f);
			return go;
		}

		/// <summary>Lets frames pass until the game reaches a state (or the time runs out).</summary>
		public static bool RunUntil(Func<bool> reached, float maxSeconds = 30f)
		{
			float end = Time.time + maxSeconds;
			while (!reached() && Time.time < end)
				EngineLoop.RunFrames(1);
			return reached();
		}
	}
}
