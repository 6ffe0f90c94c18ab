// Stand-in for the Unity engine: renderers, mesh filters, meshes and lights (state only, nothing drawn).
using System;

namespace UnityEngine
{
	public partial class Renderer
	{
		Material[] shared = new Material[0];
		// The renderer that made the per-renderer copies in `shared`; a copied component (Instantiate) sees another owner and copies again.
		Renderer instancedBy;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set
			{
				Material[] m = shared.Length > 0 ? (Material[])shared.Clone() : new Material[1];
				m[0] = value;
				shared = m;
				instancedBy = null;
			}
		}


		/// <summary>Like Unity: the first use gives this renderer its own copies of its materials (a blank one if it has none).</summary>
		public Material material
		{
			get
			{
				Instance();
				return shared[0];
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				Instance();
				return (Material[])shared.Clone();
			}
			set { shared = value != null ? (Material[])value.Clone() : new Material[0]; instancedBy = null; }
		}

		void Instance()
		{
			if (instancedBy == this && shared.Length > 0) return;
			Material[] m = shared.Length > 0 ? (Material[])shared.Clone() : new Material[1];
			for (int i = 0; i < m.Length; i++)
			{
				if (m[i] == null)
					m[i] = Material.Blank(gameObject != null ? gameObject.name : "Default-Material");
				Material copy = new Material(m[i]);
				copy.name = m[i].name + " (Instance)";
				m[i] = copy;
			}
			shared = m;
			instancedBy = this;
		}

		/// <summary>World bounds: the object's position, sized by its mesh (a unit quad without one) times its scale.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(1f, 1f, 0f);
				Vector3 center = new Vector3(0f, 0f, 0f);
				MeshFilter filter = GetComponent<MeshFilter>();
				if (filter != null && filter.mesh != null)
				{
					size = filter.mesh.bounds.size;
					center = filter.mesh.bounds.center;
				}
				Vector3 scale = transform.lossyScale;
				size = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z));
				return new Bounds(transform.TransformPoint(center), size);
			}
		}
	}

	public partial class MeshRenderer { }

	public partial class SkinnedMeshRenderer { }

	public partial class LineRenderer
	{
		Color startColor = new Color(1f, 1f, 1f, 1f), endColor = new Color(1f, 1f, 1f, 1f);

		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public partial class TrailRenderer { }

	public partial class ParticleRenderer { }

	public sealed partial class Mesh
	{
		/// <summary>Local bounds (a unit quad unless set: meshes carry no vertices here).</summary>
		public Bounds bounds { get; set; } = new Bounds(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 0f));
	}

	public sealed partial class MeshFilter
	{
		public Mesh mesh { get; set; }
	}

	public sealed partial class Light
	{
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}
}
