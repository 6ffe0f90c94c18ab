// Stand-in for the Unity engine: Mecanim Animator as state only (current state per layer, parameters, normalized time).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial struct AnimatorStateInfo
	{
		internal string layerName;
		internal string stateName;
		float normalized;

		internal AnimatorStateInfo(string layerName, string stateName, float normalizedTime)
		{
			this.layerName = layerName;
			this.stateName = stateName ?? "";
			normalized = normalizedTime;
		}

		string FullPath { get { return layerName + "." + stateName; } }

		public bool IsName(string name)
		{
			if (string.IsNullOrEmpty(stateName) || name == null) return false;
			return name == stateName || name == FullPath;
		}

		/// <summary>No controller data here, so states carry no tags.</summary>
		public bool IsTag(string tag) { return false; }

		public int nameHash { get { return string.IsNullOrEmpty(stateName) ? 0 : Animator.StringToHash(FullPath); } }
		public float normalizedTime { get { return normalized; } }
	}

	public sealed partial class Animator
	{
		/// <summary>Each state lasts this long (there are no clips to measure).</summary>
		const float StateLength = 1f;

		sealed class LayerState
		{
			public string layerName;
			public string stateName = "";
			public float normalizedTime;
		}

		readonly Dictionary<int, LayerState> layers = new Dictionary<int, LayerState>();
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		float lastSync = float.NaN;
		float speedValue = 1f;

		public float speed
		{
			get { return speedValue; }
			set { Sync(); speedValue = value; }
		}

		public static int StringToHash(string name)
		{
			return (int)(PngCodec.Crc32(0xFFFFFFFFu, System.Text.Encoding.UTF8.GetBytes(name ?? "")) ^ 0xFFFFFFFFu);
		}

		void Sync()
		{
			float now = Time.time;
			if (!float.IsNaN(lastSync) && enabled)
			{
				float dt = now - lastSync;
				if (dt > 0f)
					foreach (LayerState l in layers.Values)
						if (l.stateName.Length > 0) l.normalizedTime += dt * speedValue / StateLength;
			}
			lastSync = now;
		}

		LayerState Layer(int layer)
		{
			if (layer < 0) layer = 0;
			LayerState l;
			if (!layers.TryGetValue(layer, out l))
			{
				l = new LayerState();
				l.layerName = layer == 0 ? "Base Layer" : "Layer " + layer;
				layers[layer] = l;
			}
			return l;
		}

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

		/// <summary>Enters the state (restarting it when normalizedTime is given or the state changes).</summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			Sync();
			LayerState l = Layer(layer);
			string name = stateName ?? "";
			int dot = name.LastIndexOf('.');
			if (dot >= 0)
			{
				l.layerName = name.Substring(0, dot);
				name = name.Substring(dot + 1);
			}
			bool changed = name != l.stateName;
			l.stateName = name;
			if (!float.IsNegativeInfinity(normalizedTime)) l.normalizedTime = normalizedTime;
			else if (changed) l.normalizedTime = 0f;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Sync();
			LayerState l = Layer(layerIndex);
			return new AnimatorStateInfo(l.layerName, l.stateName, l.normalizedTime);
		}

		internal override string EngineState()
		{
			Sync();
			List<string> shown = new List<string>();
			foreach (int layer in new SortedSet<int>(layers.Keys))
				if (layers[layer].stateName.Length > 0) shown.Add(layers[layer].layerName + "." + layers[layer].stateName);
			foreach (KeyValuePair<string, object> p in parameters)
				shown.Add(p.Key + "=" + p.Value);
			return shown.Count > 0 ? "anim " + string.Join(" ", shown) : null;
		}

		T Get<T>(string name)
		{
			object v;
			return name != null && parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T);
		}

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
	}
}
