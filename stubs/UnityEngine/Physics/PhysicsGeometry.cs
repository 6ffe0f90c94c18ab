// Stand-in for the Unity engine: shared geometry of the physics stand-in (oriented boxes in a transform's space).
using System;

namespace UnityEngine
{
	internal static class PhysicsGeometry
	{
		const float MinScale = 1e-6f;

		static float SafeScale(float v)
		{
			if (Mathf.Abs(v) >= MinScale)
				return v;
			return v < 0f ? -MinScale : MinScale;
		}

		static float Axis(Vector3 v, int i)
		{
			return i == 0 ? v.x : (i == 1 ? v.y : v.z);
		}

		static Vector3 Divide(Vector3 a, Vector3 s)
		{
			return new Vector3(a.x / SafeScale(s.x), a.y / SafeScale(s.y), a.z / SafeScale(s.z));
		}

		/// <summary>World axis-aligned box around a box given in the transform's local space.</summary>
		public static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 half = size * 0.5f;
			Vector3 min = Vector3.zero, max = Vector3.zero;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3((i & 1) != 0 ? half.x : -half.x, (i & 2) != 0 ? half.y : -half.y, (i & 4) != 0 ? half.z : -half.z);
				Vector3 w = t.TransformPoint(corner);
				if (i == 0)
				{
					min = w;
					max = w;
				}
				else
				{
					min = Vector3.Min(min, w);
					max = Vector3.Max(max, w);
				}
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}

		/// <summary>
		/// Ray against a box in the transform's local space. The ray is taken into local space without
		/// normalising its direction, so the ray parameter stays the world distance. A ray that starts
		/// inside the box does not hit it, as in Unity. textureCoord is the hit point across the face.
		/// </summary>
		public static bool RaycastLocalBox(Transform t, Vector3 center, Vector3 size, Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Quaternion inv = Quaternion.Inverse(t.rotation);
			Vector3 scale = t.lossyScale;
			Vector3 o = Divide(inv * (origin - t.position), scale) - center;
			Vector3 d = Divide(inv * dir, scale);
			Vector3 half = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)) * 0.5f;

			float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float oi = Axis(o, i), di = Axis(d, i), hi = Axis(half, i);
				if (Mathf.Abs(di) < 1e-12f)
				{
					if (oi < -hi || oi > hi)
						return false;
					continue;
				}
				float t1 = (-hi - oi) / di;
				float t2 = (hi - oi) / di;
				if (t1 > t2)
				{
					float tmp = t1;
					t1 = t2;
					t2 = tmp;
				}
				if (t1 > tEnter)
				{
					tEnter = t1;
					axis = i;
				}
				if (t2 < tExit)
					tExit = t2;
				if (tEnter > tExit)
					return false;
			}
			if (axis < 0 || tEnter < 0f || tEnter > maxDistance)
				return false;

			Vector3 local = o + d * tEnter;
			float sign = Axis(d, axis) > 0f ? -1f : 1f;
			Vector3 n = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
			Vector3 worldNormal = t.rotation * Divide(n, scale);

			hit.m_Point = origin + dir * tEnter;
			hit.m_Distance = tEnter;
			hit.m_Normal = worldNormal.normalized;
			hit.m_TextureCoord = FaceCoord(local, half, axis);
			return true;
		}

		// The hit point across the face, 0..1: (x, y) on the z faces, (x, z) on the y faces, (z, y) on the x faces.
		static Vector2 FaceCoord(Vector3 local, Vector3 half, int axis)
		{
			float u, v;
			switch (axis)
			{
				case 0:
					u = Coord(local.z, half.z);
					v = Coord(local.y, half.y);
					break;
				case 1:
					u = Coord(local.x, half.x);
					v = Coord(local.z, half.z);
					break;
				default:
					u = Coord(local.x, half.x);
					v = Coord(local.y, half.y);
					break;
			}
			return new Vector2(u, v);
		}

		static float Coord(float p, float half)
		{
			if (half <= 0f)
				return 0.5f;
			return Mathf.Clamp01((p + half) / (2f * half));
		}
	}
}
