// Stand-in for the Unity engine: Camera (perspective and orthographic projection from the camera's transform; no picture is drawn).
using System;

namespace UnityEngine
{
	public partial class Camera
	{
		float m_FieldOfView = 60f;
		float m_OrthographicSize = 5f;
		float m_Near = 0.3f;
		float m_Far = 1000f;
		float m_Aspect = -1f;
		Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The first enabled camera on an active object tagged "MainCamera", else null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
				{
					Camera cam = o as Camera;
					if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy && cam.gameObject.tag == "MainCamera")
						return cam;
				}
				return null;
			}
		}

		/// <summary>Legacy name of Camera.main.</summary>
		public static Camera mainCamera { get { return main; } }

		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		/// <summary>Legacy name of fieldOfView.</summary>
		public float fov { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public bool orthographic { get; set; }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float nearClipPlane { get { return m_Near; } set { m_Near = value; } }
		public float farClipPlane { get { return m_Far; } set { m_Far = value; } }
		public float depth { get; set; }
		public RenderTexture targetTexture { get; set; }

		/// <summary>Width over height of the camera's pixel rectangle, unless set.</summary>
		public float aspect
		{
			get
			{
				if (m_Aspect > 0f)
					return m_Aspect;
				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
			set { m_Aspect = value; }
		}

		/// <summary>The part of the screen (0..1) the camera draws into.</summary>
		public Rect rect
		{
			get { return m_Rect; }
			set { m_Rect = value; }
		}

		/// <summary>The camera's rectangle in pixels of the screen or of its target texture.</summary>
		public Rect pixelRect
		{
			get
			{
				float w, h;
				if (targetTexture != null)
				{
					w = targetTexture.width;
					h = targetTexture.height;
				}
				else
				{
					w = Screen.width;
					h = Screen.height;
				}
				float x0 = Mathf.Clamp01(m_Rect.x), y0 = Mathf.Clamp01(m_Rect.y);
				float x1 = Mathf.Clamp01(m_Rect.x + m_Rect.width), y1 = Mathf.Clamp01(m_Rect.y + m_Rect.height);
				return new Rect(x0 * w, y0 * h, Mathf.Max(0f, x1 - x0) * w, Mathf.Max(0f, y1 - y0) * h);
			}
		}

		/// <summary>Nothing is drawn by the stand-in.</summary>
		public void Render()
		{
		}

		// ---- Conversions. Camera space: x right, y up, z forward along the transform; scale plays no part. ----

		// Half the width and height of the view at distance z.
		void HalfExtents(float z, out float halfW, out float halfH)
		{
			halfH = orthographic ? m_OrthographicSize : Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			halfW = halfH * aspect;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			float halfW, halfH;
			HalfExtents(local.z, out halfW, out halfH);
			float vx, vy;
			if (orthographic || local.z > 1e-12f || local.z < -1e-12f)
			{
				// Behind a perspective camera both halves are negative, which mirrors the point, as in Unity.
				vx = halfW != 0f ? 0.5f + local.x / (2f * halfW) : 0.5f;
				vy = halfH != 0f ? 0.5f + local.y / (2f * halfH) : 0.5f;
			}
			else
			{
				vx = 0.5f;
				vy = 0.5f;
			}
			return new Vector3(vx, vy, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Transform t = transform;
			float halfW, halfH;
			HalfExtents(position.z, out halfW, out halfH);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfW, (position.y - 0.5f) * 2f * halfH, position.z);
			return t.position + t.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewport(position));
		}

		/// <summary>The ray from the near plane through the screen point (pixels, origin bottom-left).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewport(position);
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, m_Near));
			if (orthographic)
				return new Ray(near, transform.rotation * Vector3.forward);
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, m_Near + 1f));
			return new Ray(near, (far - near).normalized);
		}

		Vector3 ScreenToViewport(Vector3 position)
		{
			Rect r = pixelRect;
			float vx = r.width > 0f ? (position.x - r.x) / r.width : 0f;
			float vy = r.height > 0f ? (position.y - r.y) / r.height : 0f;
			return new Vector3(vx, vy, position.z);
		}
	}
}
