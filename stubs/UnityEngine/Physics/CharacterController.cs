// Stand-in for the Unity engine: CharacterController (an upright capsule moved by Move, stopped by the colliders it runs into).
using System;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4,
		CollidedSides = 1,
		CollidedAbove = 2,
		CollidedBelow = 4
	}

	public partial class CharacterController
	{
		float m_Radius = 0.5f;
		float m_Height = 2f;
		bool m_DetectCollisions = true;

		public Vector3 center { get; set; }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }
		public bool detectCollisions { get { return m_DetectCollisions; } set { m_DetectCollisions = value; } }
		/// <summary>Which sides touched something in the last Move.</summary>
		public CollisionFlags collisionFlags { get; private set; }

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			float d = m_Radius * 2f;
			s = new Vector3(d, Mathf.Max(m_Height, d), d);
		}

		/// <summary>
		/// Moves by the motion one axis at a time (x, z, then y). A step that runs into a solid (non-trigger)
		/// collider is cut short at it and the side that touched is reported in the flags. A collider already
		/// overlapped only blocks a step that pushes deeper along the axis of least overlap (the contact side).
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			Transform t = transform;
			Vector3[] steps = { new Vector3(motion.x, 0f, 0f), new Vector3(0f, 0f, motion.z), new Vector3(0f, motion.y, 0f) };
			int[] axes = { 0, 2, 1 };
			for (int n = 0; n < steps.Length; n++)
			{
				Vector3 step = steps[n];
				if (step == Vector3.zero)
					continue;
				Vector3 start = t.position;
				Bounds before = bounds;
				if (!Blocked(before, Shift(before, step), axes[n]))
				{
					t.position = start + step;
					continue;
				}
				// The farthest free part of the step, by halving.
				float lo = 0f, hi = 1f;
				for (int i = 0; i < 12; i++)
				{
					float mid = (lo + hi) * 0.5f;
					if (Blocked(before, Shift(before, step * mid), axes[n]))
						hi = mid;
					else
						lo = mid;
				}
				t.position = start + step * lo;
				if (step.y < 0f)
					flags |= CollisionFlags.Below;
				else if (step.y > 0f)
					flags |= CollisionFlags.Above;
				else
					flags |= CollisionFlags.Sides;
			}
			collisionFlags = flags;
			return flags;
		}

		static Bounds Shift(Bounds b, Vector3 offset)
		{
			return new Bounds(b.center + offset, b.size);
		}

		static Vector3 Overlap(Bounds a, Bounds b)
		{
			Vector3 lo = Vector3.Max(a.min, b.min), hi = Vector3.Min(a.max, b.max);
			return hi - lo;
		}

		bool Blocked(Bounds before, Bounds after, int axis)
		{
			if (!IsLive)
				return false;
			foreach (Collider c in Physics.LiveColliders())
			{
				if (ReferenceEquals(c, this) || c.isTrigger || c.transform.IsChildOf(transform))
					continue;
				Bounds other = c.bounds;
				Vector3 now = Overlap(after, other);
				if (now.x <= 0f || now.y <= 0f || now.z <= 0f)
					continue;
				Vector3 was = Overlap(before, other);
				if (was.x <= 0f || was.y <= 0f || was.z <= 0f)
					return true;
				float w = Axis(was, axis);
				if (w <= was.x && w <= was.y && w <= was.z && Axis(now, axis) > w)
					return true;
			}
			return false;
		}

		static float Axis(Vector3 v, int i)
		{
			return i == 0 ? v.x : (i == 1 ? v.y : v.z);
		}
	}
}
