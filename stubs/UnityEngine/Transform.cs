// Stand-in for the Unity 4 engine: Transform (local position/rotation/scale in a parent hierarchy).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;
		Transform m_Parent;
		internal List<Transform> Internal_Children = new List<Transform>();

		internal Transform() {}

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		/// <summary>
		/// Private here; in Unity, lossyScale is a public read-only property.
		/// </summary>
		Vector3 lossyScale { get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = FromTo(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = FromTo(Vector3.up, value); } }

		static Quaternion FromTo(Vector3 from, Vector3 to)
		{
			if (to.sqrMagnitude < 1e-10f) return Quaternion.identity;
			float d = Mathf.Clamp(Vector3.Dot(from.normalized, to.normalized), -1f, 1f);
			Vector3 axis = Vector3.Cross(from, to);
			if (axis.sqrMagnitude < 1e-10f)
			{
				if (d > 0f) return Quaternion.identity;
				axis = Vector3.Cross(from, Vector3.right);
				if (axis.sqrMagnitude < 1e-10f) axis = Vector3.Cross(from, Vector3.up);
			}
			return Quaternion.AngleAxis((float)Math.Acos(d) * Mathf.Rad2Deg, axis);
		}

		// Keeps the world position, rotation and (axis-aligned) scale, as Unity 4's parent setter does.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if ((object)value == (object)m_Parent) return;
				for (Transform t = value; (object)t != null; t = t.m_Parent)
					if (t == this) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				gameObject.Internal_ChangeActive(() =>
				{
					if ((object)m_Parent != null) m_Parent.Internal_Children.Remove(this);
					m_Parent = value;
					if ((object)value != null) value.Internal_Children.Add(this);
				});
				position = pos;
				rotation = rot;
				Vector3 ps = (object)value == null ? Vector3.one : value.lossyScale;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		// Used by Instantiate on a copied Transform; a prefab template attaches without keeping world values.
		internal void Internal_ResetHierarchy(Transform parent)
		{
			Internal_Children = new List<Transform>();
			m_Parent = parent;
			if ((object)parent != null) parent.Internal_Children.Add(this);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return (object)m_Parent == null ? v : m_Parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(m_LocalRotation) * (((object)m_Parent == null ? p : m_Parent.InverseTransformPoint(p)) - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
		// The old Unity 4 rotate calls take the angle in radians: about a world axis, and about the own (local) axis.
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }
		public void RotateAroundLocal(Vector3 axis, float angle) { m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis); }

		// A child by name or by path "a/b", inactive children included.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.Internal_Children)
					if (c.name == part) { next = c; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public int childCount { get { return Internal_Children.Count; } }
		/// <summary>
		/// Walks a copy of the child list, so reparenting children inside a foreach skips none;
		/// Unity's enumerator reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return Internal_Children.ToArray().GetEnumerator(); }
	}
}
