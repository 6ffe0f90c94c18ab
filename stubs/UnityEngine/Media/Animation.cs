// Stand-in for the Unity engine: legacy Animation as state only (states play for their clip's length of game time).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1,
	}

	public enum AnimationBlendMode
	{
		Blend = 0,
		Additive = 1,
	}

	public sealed partial class AnimationClip
	{
		public AnimationClip() { }

		/// <summary>A clip with no curves: a blank placeholder lasts 1 second.</summary>
		internal static AnimationClip Blank(string name)
		{
			AnimationClip c = new AnimationClip();
			c.name = name;
			return c;
		}

		internal float length = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public sealed partial class AnimationState
	{
		internal Animation owner;
		float timeValue;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			this.owner = owner;
			this.clip = clip;
			this.name = name;
			wrapMode = clip.wrapMode;
		}

		internal AnimationClip clip;
		internal string name;
		internal float speed = 1f;
		internal float length { get { return clip.length; } }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }

		internal bool playing;

		internal float time
		{
			get { owner.Sync(); return timeValue; }
			set { owner.Sync(); timeValue = value; }
		}

		internal void Advance(float dt)
		{
			if (!playing) return;
			timeValue += dt * speed;
			WrapMode w = wrapMode;
			if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return;
			if ((speed >= 0f && timeValue >= length) || (speed < 0f && timeValue <= 0f))
			{
				// Once/Default: stops at the end and rewinds.
				playing = false;
				timeValue = 0f;
			}
		}
	}

	public sealed partial class Animation
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		float lastSync = float.NaN;

		public AnimationClip clip { get; set; }

		internal void Sync()
		{
			float now = Time.time;
			if (!float.IsNaN(lastSync) && enabled && now > lastSync)
				foreach (AnimationState s in states) s.Advance(now - lastSync);
			lastSync = now;
		}

		AnimationState Find(string name)
		{
			foreach (AnimationState s in states)
				if (s.name == name) return s;
			return null;
		}

		/// <summary>The state of that name; a missing clip gets a blank 1 second placeholder state.</summary>
		public AnimationState this[string name]
		{
			get
			{
				Sync();
				AnimationState s = Find(name);
				if (s == null && name != null)
				{
					s = new AnimationState(this, AnimationClip.Blank(name), name);
					states.Add(s);
				}
				return s;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			Sync();
			AnimationState s = Find(newName);
			if (s != null) states.Remove(s);
			states.Add(new AnimationState(this, clip, newName));
			if (this.clip == null) this.clip = clip;
		}

		public bool isPlaying
		{
			get
			{
				Sync();
				foreach (AnimationState s in states)
					if (s.playing) return true;
				return false;
			}
		}

		/// <summary>Plays the default clip (a blank placeholder when there is none).</summary>
		public bool Play()
		{
			string name;
			if (clip != null)
			{
				AnimationState byClip = null;
				foreach (AnimationState s in states)
					if (s.clip == clip) { byClip = s; break; }
				if (byClip == null) AddClip(clip, clip.name);
				name = byClip != null ? byClip.name : clip.name;
			}
			else name = states.Count > 0 ? states[0].name : "Take 001";
			return Play(name);
		}

		/// <summary>Stops the other states of its layer and plays this one from the start.</summary>
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (target == null) return false;
			foreach (AnimationState s in states)
				if (s != target && s.layer == target.layer) { s.playing = false; }
			target.playing = true;
			target.time = target.speed < 0f ? target.length : 0f;
			return true;
		}

		public void Stop()
		{
			Sync();
			foreach (AnimationState s in states) { s.playing = false; s.time = 0f; }
		}

		public void Stop(string name)
		{
			Sync();
			AnimationState s = Find(name);
			if (s != null) { s.playing = false; s.time = 0f; }
		}

		public void Rewind(string name)
		{
			Sync();
			AnimationState s = Find(name);
			if (s != null) s.time = 0f;
		}

		internal override string EngineState()
		{
			Sync();
			List<string> shown = new List<string>();
			foreach (AnimationState s in states)
				if (s.playing) shown.Add(s.name);
			return shown.Count > 0 ? "anim " + string.Join(" ", shown) : null;
		}

		public IEnumerator GetEnumerator()
		{
			Sync();
			return new List<AnimationState>(states).GetEnumerator();
		}
	}
}
