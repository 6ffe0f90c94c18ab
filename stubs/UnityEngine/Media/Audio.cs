// Stand-in for the Unity engine: audio as state only (no sound): a source plays for its clip's length of game time.
using System;

namespace UnityEngine
{
	public sealed partial class AudioClip
	{
		AudioClip() { }

		/// <summary>A clip with no sound: a blank placeholder is 1 second long.</summary>
		internal static AudioClip Blank(string name, float length = 1f)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.frequency = 44100;
			c.channels = 1;
			c.samples = (int)Math.Round(Math.Max(0f, length) * c.frequency);
			return c;
		}

		/// <summary>A clip for the bytes of an audio file: a WAV's length from its header, anything else 1 second.</summary>
		internal static AudioClip FromFileBytes(string name, byte[] bytes)
		{
			float length = 1f;
			int channels = 1, rate = 44100;
			if (bytes != null && bytes.Length >= 12 && bytes[0] == 'R' && bytes[1] == 'I' && bytes[2] == 'F' && bytes[3] == 'F')
			{
				int pos = 12, byteRate = 0, dataSize = -1;
				while (pos + 8 <= bytes.Length)
				{
					string id = System.Text.Encoding.ASCII.GetString(bytes, pos, 4);
					int size = BitConverter.ToInt32(bytes, pos + 4);
					if (id == "fmt " && pos + 20 <= bytes.Length)
					{
						channels = BitConverter.ToInt16(bytes, pos + 10);
						rate = BitConverter.ToInt32(bytes, pos + 12);
						byteRate = BitConverter.ToInt32(bytes, pos + 16);
					}
					else if (id == "data") { dataSize = size; break; }
					if (size < 0) break;
					pos += 8 + size + (size & 1);
				}
				if (byteRate > 0 && dataSize >= 0) length = (float)dataSize / byteRate;
			}
			AudioClip c = Blank(name, length);
			c.channels = Math.Max(1, channels);
			c.frequency = rate > 0 ? rate : 44100;
			c.samples = (int)Math.Round(length * c.frequency);
			return c;
		}

		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		internal int samples, frequency, channels;
	}

	public sealed partial class AudioSource
	{
		bool playing, paused;
		float playStart;     // game time at which `offset` was the position
		float offset;        // clip position (seconds) at playStart
		float pausedPosition;
		float oneShotEnd = float.NegativeInfinity;
		AudioClip oneShot;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		float ClipLength { get { return clip != null ? clip.length : 0f; } }

		float Position(float now)
		{
			if (paused) return pausedPosition;
			float pos = offset + Math.Max(0f, now - playStart) * Math.Abs(pitch);
			float len = ClipLength;
			if (loop && len > 0f) pos %= len;
			return pos;
		}

		/// <summary>True until the clip's length of (scaled) game time has passed since Play; always while looping; false while paused.</summary>
		public bool isPlaying
		{
			get
			{
				float now = Time.time;
				if (now < oneShotEnd) return true;
				if (!playing || paused) return false;
				if (now < playStart || loop) return true;
				if (offset + (now - playStart) * Math.Abs(pitch) < ClipLength) return true;
				playing = false;
				return false;
			}
		}

		/// <summary>Playback position in seconds.</summary>
		public float time
		{
			get { return playing && isPlaying ? Math.Min(Position(Time.time), ClipLength) : (paused ? pausedPosition : 0f); }
			set
			{
				float v = Math.Max(0f, value);
				if (paused) pausedPosition = v;
				else { offset = v; playStart = Time.time; }
			}
		}

		/// <summary>Like Unity: a source with playOnAwake starts its clip when it becomes enabled, and stops when disabled.</summary>
		internal override void OnEngineEnable()
		{
			if (playOnAwake && clip != null) Play();
		}

		internal override void OnEngineDisable()
		{
			Stop();
		}

		public void Play()
		{
			PlayAt(Time.time);
		}

		public void Play(ulong delay)
		{
			PlayAt(Time.time + delay / 44100f);
		}

		public void PlayDelayed(float delay)
		{
			PlayAt(Time.time + Math.Max(0f, delay));
		}

		void PlayAt(float start)
		{
			if (clip == null) return;
			playing = true;
			paused = false;
			offset = 0f;
			playStart = start;
		}

		/// <summary>Like Unity: a temporary "One shot audio" object plays the clip and is destroyed after its length.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			PlayClipAtPoint(clip, position, 1f);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(go, clip.length);
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			oneShot = clip;
			oneShotEnd = Math.Max(oneShotEnd, Time.time + clip.length);
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			offset = 0f;
			oneShotEnd = float.NegativeInfinity;
		}

		internal override string EngineState()
		{
			AudioClip c = Time.time < oneShotEnd ? oneShot : clip;
			return isPlaying && c != null ? "sound " + c.name : null;
		}

		public void Pause()
		{
			if (!playing || paused) return;
			float now = Time.time;
			pausedPosition = Position(now);
			paused = true;
		}
	}

	public sealed partial class AudioListener { }
}
