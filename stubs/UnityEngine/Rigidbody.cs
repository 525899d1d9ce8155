// Stand-in for the Unity 4 engine: Rigidbody, integrated by the physics step (see PhysicsLoop.cs).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		/// <summary>
		/// Friction is one fixed coefficient here, unlike Unity, which takes it from the colliders'
		/// physic materials.
		/// </summary>
		const float SleepSpeed = 0.14f, SleepTime = 0.4f, MaxAngularVelocity = 7f, Friction = 0.6f;

		Vector3 m_Velocity, m_AngularVelocity;
		Vector3 m_Accel, m_DeltaV, m_AngularAccel, m_DeltaW;   // forces gathered until the next step
		float m_StillTime;
		bool m_Sleeping;

		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; WakeUp(); } }

		public bool IsSleeping() { return m_Sleeping; }
		public void WakeUp() { m_Sleeping = false; m_StillTime = 0f; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: m_Accel += force / mass; break;
				case ForceMode.Acceleration: m_Accel += force; break;
				case ForceMode.Impulse: m_DeltaV += force / mass; break;
				default: m_DeltaV += force; break;
			}
			WakeUp();
		}

		// The body is treated as having unit inertia per unit mass.
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: m_AngularAccel += torque / mass; break;
				case ForceMode.Acceleration: m_AngularAccel += torque; break;
				case ForceMode.Impulse: m_DeltaW += torque / mass; break;
				default: m_DeltaW += torque; break;
			}
			WakeUp();
		}

		// Pushes away from the explosion (lowered by upwardsModifier), falling off linearly to zero at radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 p = transform.position;
			float dist = Vector3.Distance(p, explosionPosition);
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
			Vector3 dir = (p - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			if (dir == Vector3.zero) dir = Vector3.up;
			AddForce(dir * f, mode);
		}

		internal void Internal_Step(float dt)
		{
			if (isKinematic) { m_Accel = m_DeltaV = m_AngularAccel = m_DeltaW = Vector3.zero; return; }
			if (m_Sleeping) return;
			m_Velocity += m_Accel * dt + m_DeltaV;
			if (useGravity) m_Velocity += Physics.gravity * dt;
			m_Velocity *= Mathf.Clamp01(1f - drag * dt);
			m_AngularVelocity += m_AngularAccel * dt + m_DeltaW;
			m_AngularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			if (m_AngularVelocity.magnitude > MaxAngularVelocity) m_AngularVelocity = m_AngularVelocity.normalized * MaxAngularVelocity;
			m_Accel = m_DeltaV = m_AngularAccel = m_DeltaW = Vector3.zero;

			// Move against the non-trigger colliders of other objects; a blocked axis loses its speed.
			Vector3 motion = m_Velocity * dt, moved = motion, min = Vector3.zero, max = Vector3.zero;
			List<Collider> own = new List<Collider>();
			foreach (Collider c in Physics.Internal_Colliders())
			{
				if (c.isTrigger || c.attachedRigidbody != this) continue;
				Vector3 a, b;
				c.Internal_Box(out a, out b);
				if (own.Count > 0) { min = Vector3.Min(min, a); max = Vector3.Max(max, b); } else { min = a; max = b; }
				own.Add(c);
			}
			if (own.Count > 0)
			{
				CollisionFlags flags;
				moved = Physics.Internal_Sweep(transform, own, (min + max) * 0.5f, (max - min) * 0.5f, motion, out flags);
				if (moved.x != motion.x) m_Velocity.x = 0f;
				if (moved.y != motion.y) m_Velocity.y = 0f;
				if (moved.z != motion.z) m_Velocity.z = 0f;
				if ((flags & CollisionFlags.Below) != 0)
				{
					// Sliding friction on whatever it rests on.
					Vector3 side = new Vector3(m_Velocity.x, 0f, m_Velocity.z);
					float speed = side.magnitude, slow = Friction * Physics.gravity.magnitude * dt;
					side = speed > slow ? side * ((speed - slow) / speed) : Vector3.zero;
					m_Velocity.x = side.x; m_Velocity.z = side.z;
				}
			}
			transform.position = transform.position + moved;
			float w = m_AngularVelocity.magnitude;
			// Turning is applied with no collision check, unlike Unity, where contacts also stop
			// rotation.
			if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, m_AngularVelocity) * transform.rotation;

			if (m_Velocity.magnitude < SleepSpeed && w < SleepSpeed) m_StillTime += dt; else m_StillTime = 0f;
			if (m_StillTime >= SleepTime) { m_Sleeping = true; m_Velocity = m_AngularVelocity = Vector3.zero; }
		}
	}
}
