// Stand-in for the Unity engine: Physics (ray queries against collider shapes, simple rigidbody motion, bodies kept out of solid colliders and bounced off them, trigger and collision messages from bound overlaps).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	public partial struct RaycastHit
	{
		internal Vector3 m_Point;
		internal Vector3 m_Normal;
		internal float m_Distance;
		internal Vector2 m_TextureCoord;
		internal Collider m_Collider;

		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Collider collider { get { return m_Collider; } }
		/// <summary>The hit point across the face of the shape, 0..1.</summary>
		public Vector2 textureCoord { get { return m_TextureCoord; } }

		public Rigidbody rigidbody
		{
			get { return m_Collider != null ? m_Collider.attachedRigidbody : null; }
		}

		/// <summary>As in Unity: the rigidbody's transform when the collider belongs to one, else the collider's.</summary>
		public Transform transform
		{
			get
			{
				if (m_Collider == null)
					return null;
				Rigidbody body = m_Collider.attachedRigidbody;
				return body != null ? body.transform : m_Collider.transform;
			}
		}
	}

	public partial class Collision
	{
		internal Collider m_Other;

		internal Collision(Collider other)
		{
			m_Other = other;
		}

		public Collider collider { get { return m_Other; } }
		public GameObject gameObject { get { return m_Other != null ? m_Other.gameObject : null; } }
		public Rigidbody rigidbody { get { return m_Other != null ? m_Other.attachedRigidbody : null; } }

		public Transform transform
		{
			get
			{
				Rigidbody body = rigidbody;
				if (body != null)
					return body.transform;
				return m_Other != null ? m_Other.transform : null;
			}
		}
	}

	public static partial class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		static Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);

		public static Vector3 gravity
		{
			get { return s_Gravity; }
			set { s_Gravity = value; }
		}

		// ---- Ray queries ----

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit hit in Query(origin, direction, distance, layerMask))
			{
				if (!found || hit.m_Distance < hitInfo.m_Distance)
					hitInfo = hit;
				found = true;
			}
			return found;
		}

		public static bool Raycast(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(ray.origin, ray.direction, out hit, distance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return RaycastAll(ray.origin, ray.direction, distance, layerMask);
		}

		/// <summary>Every hit along the ray, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = Query(origin, direction, distance, layerMask);
			hits.Sort((a, b) => a.m_Distance.CompareTo(b.m_Distance));
			return hits.ToArray();
		}

		static List<RaycastHit> Query(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero || distance < 0f)
				return hits;
			foreach (Collider c in LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				RaycastHit hit;
				if (c.RaycastShape(origin, dir, distance, out hit))
				{
					hit.m_Collider = c;
					hits.Add(hit);
				}
			}
			return hits;
		}

		/// <summary>Enabled colliders on active objects of the scene.</summary>
		internal static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = o as Collider;
				if (c != null && c.IsLive)
					list.Add(c);
			}
			return list;
		}

		// ---- Fixed step: motion, then contacts ----

		sealed class PairComparer : IEqualityComparer<Pair>
		{
			public bool Equals(Pair x, Pair y)
			{
				return (ReferenceEquals(x.a, y.a) && ReferenceEquals(x.b, y.b)) || (ReferenceEquals(x.a, y.b) && ReferenceEquals(x.b, y.a));
			}

			public int GetHashCode(Pair p)
			{
				return RuntimeHelpers.GetHashCode(p.a) ^ RuntimeHelpers.GetHashCode(p.b);
			}
		}

		struct Pair
		{
			public Collider a, b;
			public bool trigger;
		}

		static Dictionary<Pair, Pair> s_Contacts = new Dictionary<Pair, Pair>(new PairComparer());

		static partial void OnEngineFrame()
		{
			float dt = Time.fixedDeltaTime;
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				Rigidbody body = o as Rigidbody;
				if (body != null && body.gameObject.activeInHierarchy)
					body.Step(dt);
			}
			UpdateContacts();
		}

		static void UpdateContacts()
		{
			List<Collider> colliders = LiveColliders();
			int n = colliders.Count;
			Bounds[] bounds = new Bounds[n];
			Rigidbody[] bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				bounds[i] = colliders[i].bounds;
				bodies[i] = colliders[i].attachedRigidbody;
			}

			Dictionary<Pair, Pair> current = new Dictionary<Pair, Pair>(new PairComparer());
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j]))
						continue;
					if (!Takes(a) || !Takes(b))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					bool aMoves = Moves(a, bodies[i], trigger), bMoves = Moves(b, bodies[j], trigger);
					if (!aMoves && !bMoves)
						continue;
					if (!bounds[i].Intersects(bounds[j]))
						continue;
					if (!trigger && Bounce(a, bodies[i], bounds[i], b, bounds[j]))
						bounds[i] = a.bounds;
					else if (!trigger && Bounce(b, bodies[j], bounds[j], a, bounds[i]))
						bounds[j] = b.bounds;
					Pair p = new Pair { a = a, b = b, trigger = trigger };
					current[p] = p;
				}
			}

			List<KeyValuePair<string, Pair>> messages = new List<KeyValuePair<string, Pair>>();
			foreach (Pair p in current.Keys)
			{
				Pair old;
				bool had = s_Contacts.TryGetValue(p, out old);
				if (had && old.trigger != p.trigger)
				{
					messages.Add(new KeyValuePair<string, Pair>("Exit", old));
					had = false;
				}
				messages.Add(new KeyValuePair<string, Pair>(had ? "Stay" : "Enter", had ? old : p));
			}
			foreach (Pair p in s_Contacts.Keys)
			{
				if (!current.ContainsKey(p))
					messages.Add(new KeyValuePair<string, Pair>("Exit", p));
			}
			// Keep the stored pairs (and their a/b order) of contacts that go on.
			Dictionary<Pair, Pair> next = new Dictionary<Pair, Pair>(new PairComparer());
			foreach (KeyValuePair<string, Pair> m in messages)
			{
				if (m.Key != "Exit")
					next[m.Value] = m.Value;
			}
			s_Contacts = next;

			foreach (KeyValuePair<string, Pair> m in messages)
			{
				Pair p = m.Value;
				string name = (p.trigger ? "OnTrigger" : "OnCollision") + m.Key;
				Deliver(p.a, p.b, name, p.trigger);
				Deliver(p.b, p.a, name, p.trigger);
			}
		}

		// A non-kinematic body is pushed out of the other collider along the axis of least overlap (the contact normal),
		// and the part of its velocity into that collider is turned back by the two materials' average bounciness.
		static bool Bounce(Collider self, Rigidbody body, Bounds mine, Collider other, Bounds theirs)
		{
			if (body == null || body.isKinematic || self is CharacterController)
				return false;
			Vector3 d = mine.center - theirs.center;
			Vector3 overlap = mine.extents + theirs.extents - new Vector3(Mathf.Abs(d.x), Mathf.Abs(d.y), Mathf.Abs(d.z));
			int axis = overlap.x < overlap.y ? (overlap.x < overlap.z ? 0 : 2) : (overlap.y < overlap.z ? 1 : 2);
			Vector3 normal = Vector3.zero;
			normal[axis] = d[axis] >= 0f ? 1f : -1f;
			body.transform.position += normal * overlap[axis];
			float into = Vector3.Dot(body.velocity, normal);
			if (into < 0f)
				body.velocity -= normal * (into * (1f + (self.Bounciness + other.Bounciness) * 0.5f));
			return true;
		}

		// A CharacterController with detectCollisions off takes no part in contacts.
		static bool Takes(Collider c)
		{
			CharacterController cc = c as CharacterController;
			return cc == null || cc.detectCollisions;
		}

		// As in Unity, a pair makes contact messages only when one side is a body: for triggers any
		// rigidbody or character controller, for collisions a non-kinematic rigidbody or a character controller.
		static bool Moves(Collider c, Rigidbody body, bool trigger)
		{
			if (c is CharacterController)
				return true;
			if (body == null)
				return false;
			return trigger || !body.isKinematic;
		}

		static void Deliver(Collider self, Collider other, string message, bool trigger)
		{
			if (self == null || self.gameObject == null)
				return;
			object arg = trigger ? other : new Collision(other);
			GameObject go = self.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != null && !ReferenceEquals(body.gameObject, go))
				body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
