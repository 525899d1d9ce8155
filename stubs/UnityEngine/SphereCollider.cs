// Stand-in for the Unity 4 engine: SphereCollider.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override bool Internal_Shape(out Vector3 c, out Vector3 half)
		{
			c = transform.TransformPoint(center);
			Vector3 s = Internal_LossyScale();
			// The scale is taken signed here, while Unity uses the largest absolute scale.
			float r = radius * System.Math.Max(s.x, System.Math.Max(s.y, s.z));
			half = new Vector3(r, r, r);
			return true;
		}
	}
}
