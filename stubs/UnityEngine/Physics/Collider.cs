// Stand-in for the Unity engine: colliders (world bounds and ray tests against their shapes in the transform's space) and their physic material.
using System;

namespace UnityEngine
{
	public partial class Collider
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isTrigger { get; set; }

		PhysicMaterial m_Material;
		bool m_OwnMaterial;

		/// <summary>The physic material asset the scene gives the collider; null stands for the default one.</summary>
		public PhysicMaterial sharedMaterial
		{
			get { return m_Material; }
			set { m_Material = value; m_OwnMaterial = false; }
		}

		/// <summary>As in Unity: the collider's own copy of its material, made when first asked for (a default one when it has none).</summary>
		public PhysicMaterial material
		{
			get
			{
				if (!m_OwnMaterial)
				{
					PhysicMaterial copy = new PhysicMaterial((m_Material != null ? m_Material.name : "Default") + " (Instance)");
					if (m_Material != null)
						copy.bounciness = m_Material.bounciness;
					m_Material = copy;
					m_OwnMaterial = true;
				}
				return m_Material;
			}
			set { m_Material = value; m_OwnMaterial = value != null; }
		}

		/// <summary>How much of the speed into a contact it gives back: 0 for the default material.</summary>
		internal float Bounciness
		{
			get { return m_Material != null ? m_Material.bounciness : 0f; }
		}

		/// <summary>The Rigidbody on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
						return body;
				}
				return null;
			}
		}

		/// <summary>World axis-aligned box around the collider.</summary>
		public Bounds bounds
		{
			get { return WorldBounds(); }
		}

		/// <summary>Taking part in queries and contacts: enabled and on an active object.</summary>
		internal bool IsLive
		{
			get { return this != null && m_Enabled && gameObject != null && gameObject.activeInHierarchy; }
		}

		/// <summary>The shape as a box in the transform's local space.</summary>
		internal virtual void LocalBox(out Vector3 center, out Vector3 size)
		{
			center = Vector3.zero;
			size = Vector3.one;
		}

		internal virtual Bounds WorldBounds()
		{
			Vector3 c, s;
			LocalBox(out c, out s);
			return PhysicsGeometry.WorldBounds(transform, c, s);
		}

		internal virtual bool RaycastShape(Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
		{
			Vector3 c, s;
			LocalBox(out c, out s);
			return PhysicsGeometry.RaycastLocalBox(transform, c, s, origin, dir, maxDistance, out hit);
		}
	}

	public partial class PhysicMaterial
	{
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }

		public float bounciness { get; set; }
	}

	public partial class BoxCollider
	{
		Vector3 m_Size = Vector3.one;

		public Vector3 center { get; set; }

		public Vector3 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = m_Size;
		}
	}

	public partial class SphereCollider
	{
		float m_Radius = 0.5f;

		public Vector3 center { get; set; }

		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = Vector3.one * (m_Radius * 2f);
		}

		float WorldRadius
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return Mathf.Abs(m_Radius) * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
			}
		}

		internal override Bounds WorldBounds()
		{
			float r = WorldRadius;
			return new Bounds(transform.TransformPoint(center), Vector3.one * (r * 2f));
		}

		internal override bool RaycastShape(Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius;
			Vector3 m = origin - c;
			float b = Vector3.Dot(m, dir);
			float cc = Vector3.Dot(m, m) - r * r;
			// A ray that starts inside the sphere does not hit it, as in Unity.
			if (cc <= 0f)
				return false;
			if (b > 0f)
				return false;
			float disc = b * b - cc;
			if (disc < 0f)
				return false;
			float t = -b - Mathf.Sqrt(disc);
			if (t < 0f || t > maxDistance)
				return false;
			hit.m_Point = origin + dir * t;
			hit.m_Distance = t;
			hit.m_Normal = r > 0f ? (hit.m_Point - c) / r : -dir;
			return true;
		}
	}

	public partial class CapsuleCollider
	{
		float m_Radius = 0.5f;
		float m_Height = 2f;

		public Vector3 center { get; set; }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		// The capsule (upright, along y) is taken as the box around it.
		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			float d = m_Radius * 2f;
			s = new Vector3(d, Mathf.Max(m_Height, d), d);
		}
	}

	// MeshCollider: the shape is the unit box of the transform (a quad or plane sized by its transform's scale).
}
