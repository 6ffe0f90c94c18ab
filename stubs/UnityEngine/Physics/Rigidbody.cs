// Stand-in for the Unity engine: Rigidbody (velocity, gravity and drag integrated each fixed step, none for a kinematic body; Physics keeps it out of solid colliders and bounces it off them).
using System;

namespace UnityEngine
{
	public partial class Rigidbody
	{
		Vector3 m_Velocity;
		Vector3 m_AngularVelocity;
		float m_Mass = 1f;
		float m_AngularDrag = 0.05f;
		float m_MaxAngularVelocity = 7f;
		bool m_UseGravity = true;
		bool m_HasMove;
		Vector3 m_MoveTarget;

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

		public Vector3 angularVelocity
		{
			get { return m_AngularVelocity; }
			set { m_AngularVelocity = Vector3.ClampMagnitude(value, m_MaxAngularVelocity); }
		}

		public float mass { get { return m_Mass; } set { m_Mass = Mathf.Max(value, 1e-7f); } }
		public float drag { get; set; }
		public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = Mathf.Max(value, 0f); } }
		public float maxAngularVelocity { get { return m_MaxAngularVelocity; } set { m_MaxAngularVelocity = Mathf.Max(value, 0f); } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public bool isKinematic { get; set; }

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
				return;
			m_Velocity += Change(force, mode, true);
		}

		/// <summary>Torque with a unit inertia: an impulse of t changes the angular velocity by t.</summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
				return;
			angularVelocity = m_AngularVelocity + Change(torque, mode, false);
		}

		/// <summary>Moves the body to the position in the next fixed step.</summary>
		public void MovePosition(Vector3 position)
		{
			m_MoveTarget = position;
			m_HasMove = true;
		}

		Vector3 Change(Vector3 amount, ForceMode mode, bool byMass)
		{
			float dt = Time.fixedDeltaTime;
			float m = byMass ? m_Mass : 1f;
			switch (mode)
			{
				case ForceMode.Acceleration: return amount * dt;
				case ForceMode.Impulse: return amount / m;
				case ForceMode.VelocityChange: return amount;
				default: return amount * (dt / m);
			}
		}

		/// <summary>One fixed step: a pending MovePosition, then gravity, drag and velocity for a non-kinematic body (a kinematic one is stopped).</summary>
		internal void Step(float dt)
		{
			Transform t = transform;
			if (m_HasMove)
			{
				m_HasMove = false;
				t.position = m_MoveTarget;
			}
			if (isKinematic)
			{
				// A kinematic body has no velocity of its own: it starts at rest when it is made dynamic again.
				m_Velocity = m_AngularVelocity = Vector3.zero;
				return;
			}
			if (dt <= 0f)
				return;
			if (m_UseGravity)
				m_Velocity += Physics.gravity * dt;
			m_Velocity *= Mathf.Clamp01(1f - drag * dt);
			m_AngularVelocity *= Mathf.Clamp01(1f - m_AngularDrag * dt);
			if (m_Velocity != Vector3.zero)
				t.position = t.position + m_Velocity * dt;
			float speed = m_AngularVelocity.magnitude;
			if (speed > 0f)
				t.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, m_AngularVelocity / speed) * t.rotation;
		}
	}
}
