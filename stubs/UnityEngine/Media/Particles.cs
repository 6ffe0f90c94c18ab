// Stand-in for the Unity engine: legacy particle emitters and the particle system as state only (no particles drawn).
using System;

namespace UnityEngine
{
	public partial class ParticleEmitter
	{
		bool emitting = true;

		public bool enabled { get; set; } = true;

		/// <summary>Game time at which emission last stopped (its particles then live up to maxEnergy seconds).</summary>
		internal float emitStopTime;

		public bool emit
		{
			get { return emitting; }
			set
			{
				if (emitting && !value) emitStopTime = Time.time;
				emitting = value;
			}
		}
		public float minEnergy { get; set; } = 3f;
		public float maxEnergy { get; set; } = 3f;
		public float minEmission { get; set; } = 50f;
		public float maxEmission { get; set; } = 50f;
		public Vector3 rndVelocity { get; set; }
	}

	public sealed partial class ParticleAnimator
	{
		/// <summary>Destroys the object once its emitter has stopped emitting and the last particle's energy (maxEnergy) has run out.</summary>
		public bool autodestruct { get; set; }

		internal override void OnEngineUpdate()
		{
			if (!autodestruct) return;
			ParticleEmitter emitter = GetComponent<ParticleEmitter>();
			if (emitter != null && !emitter.emit && Time.time >= emitter.emitStopTime + emitter.maxEnergy)
				Destroy(gameObject);
		}
	}

	public sealed partial class ParticleSystem
	{
		bool playing;

		public float duration { get; set; } = 5f;

		/// <summary>Like Unity's default (play on awake): the system starts when it becomes enabled.</summary>
		internal override void OnEngineEnable() { Play(); }

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }

		public void Stop() { playing = false; }
	}
}
