// Stand-in for the Unity engine: UnityEngine.Random, a seeded xorshift128 generator.
using System;

namespace UnityEngine
{
	public static partial class Random
	{
		static uint s_X, s_Y, s_Z, s_W;
		static readonly object s_Lock = new object();
		static int s_Seed;

		static Random()
		{
			InitState(Environment.TickCount ^ (int)DateTime.UtcNow.Ticks);
		}

		public static void InitState(int seed)
		{
			lock (s_Lock)
			{
				s_Seed = seed;
				s_X = (uint)seed;
				s_Y = s_X * 1812433253u + 1u;
				s_Z = s_Y * 1812433253u + 1u;
				s_W = s_Z * 1812433253u + 1u;
			}
		}

		public static int seed
		{
			get { return s_Seed; }
			set { InitState(value); }
		}

		static uint NextUInt()
		{
			lock (s_Lock)
			{
				uint t = s_X ^ (s_X << 11);
				s_X = s_Y;
				s_Y = s_Z;
				s_Z = s_W;
				s_W = s_W ^ (s_W >> 19) ^ t ^ (t >> 8);
				return s_W;
			}
		}

		/// <summary>A float in [0, 1], both ends included.</summary>
		public static float value
		{
			get { return (NextUInt() & 0x007FFFFFu) / 8388607f; }
		}

		/// <summary>A float in [min, max], both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>An int in [min, max): max is excluded; when max is below min, in (max, min].</summary>
		public static int Range(int min, int max)
		{
			if (min < max)
				return (int)(min + NextUInt() % (uint)((long)max - min));
			if (min > max)
				return (int)(min - NextUInt() % (uint)((long)min - max));
			return min;
		}

		[Obsolete("Use Random.Range instead")]
		public static float RandomRange(float min, float max) { return Range(min, max); }

		[Obsolete("Use Random.Range instead")]
		public static int RandomRange(int min, int max) { return Range(min, max); }

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = Range(0f, Mathf.PI * 2f);
				float radius = Mathf.Sqrt(value);
				return new Vector2(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle));
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float angle = Range(0f, Mathf.PI * 2f);
				float r = Mathf.Sqrt(1f - z * z);
				return new Vector3(r * Mathf.Cos(angle), r * Mathf.Sin(angle), z);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); }
		}

		public static Quaternion rotation
		{
			get
			{
				float u1 = value, u2 = value, u3 = value;
				float a = Mathf.Sqrt(1f - u1), b = Mathf.Sqrt(u1);
				float t2 = Mathf.PI * 2f * u2, t3 = Mathf.PI * 2f * u3;
				return new Quaternion(a * Mathf.Sin(t2), a * Mathf.Cos(t2), b * Mathf.Sin(t3), b * Mathf.Cos(t3));
			}
		}

		public static Quaternion rotationUniform { get { return rotation; } }

		public static Color ColorHSV()
		{
			return ColorHSV(0f, 1f, 0f, 1f, 0f, 1f, 1f, 1f);
		}

		public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax, float alphaMin, float alphaMax)
		{
			Color c = Color.HSVToRGB(Mathf.Lerp(hueMin, hueMax, value), Mathf.Lerp(saturationMin, saturationMax, value), Mathf.Lerp(valueMin, valueMax, value));
			c.a = Mathf.Lerp(alphaMin, alphaMax, value);
			return c;
		}
	}
}
