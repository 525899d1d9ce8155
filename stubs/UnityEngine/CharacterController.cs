// Stand-in for the Unity 4 engine: CharacterController (its capsule is approximated by its bounding box).
using System.Collections.Generic;

namespace UnityEngine
{
	public class CharacterController : Collider
	{
		/// <summary>
		/// This stub has no stepOffset or slopeLimit. Unity's controller climbs steps up to
		/// stepOffset and will not climb slopes steeper than slopeLimit.
		/// </summary>
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public bool detectCollisions = true;
		bool m_Grounded;
		Vector3 m_Velocity;
		CollisionFlags m_Flags;

		public bool isGrounded { get { return m_Grounded; } }
		public Vector3 velocity { get { return m_Velocity; } }

		internal override bool Internal_Shape(out Vector3 c, out Vector3 half)
		{
			c = transform.TransformPoint(center);
			Vector3 s = Internal_LossyScale();
			float r = radius * System.Math.Max(s.x, s.z);
			half = new Vector3(r, System.Math.Max(height * s.y * 0.5f, r), r);
			return false;
		}

		// Moves by motion, stopping at non-trigger colliders; returns which sides were hit.
		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled || !gameObject.Internal_ActiveInHierarchy)
			{
				Debug.Log("CharacterController.Move called on inactive controller");
				return CollisionFlags.None;
			}
			Vector3 c, h;
			Internal_Shape(out c, out h);
			Vector3 moved = Physics.Internal_Sweep(transform, new List<Collider> { this }, c, h, motion, out m_Flags);
			transform.position = transform.position + moved;
			m_Grounded = (m_Flags & CollisionFlags.Below) != 0;
			m_Velocity = Time.deltaTime > 0f ? moved / Time.deltaTime : Vector3.zero;
			return m_Flags;
		}
	}
}
