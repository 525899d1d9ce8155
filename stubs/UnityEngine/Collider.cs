// Stand-in for the Unity 4 engine: Collider, a simple volume in world space.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = Physics.Internal_Find<Rigidbody>(t.gameObject);
					if (r != null) return r;
				}
				return null;
			}
		}

		// World-space shape: a sphere (center, radius = half.x) or an axis-aligned box (center, half extents).
		internal abstract bool Internal_Shape(out Vector3 center, out Vector3 half);

		internal void Internal_Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c, h;
			Internal_Shape(out c, out h);
			min = c - h; max = c + h;
		}

		internal Vector3 Internal_LossyScale()
		{
			Vector3 s = Vector3.one;
			for (Transform t = transform; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
			return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z));
		}
	}
}
