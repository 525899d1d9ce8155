// Stand-in for the Unity 4 engine: BoxCollider (world volume = AABB of the rotated, scaled box).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// A rotated box's volume is axis-aligned here; Unity's box stays oriented.
		/// </summary>
		internal override bool Internal_Shape(out Vector3 c, out Vector3 half)
		{
			c = transform.TransformPoint(center);
			Vector3 e = Vector3.Scale(size * 0.5f, Internal_LossyScale());
			Quaternion q = transform.rotation;
			Vector3 ax = q * new Vector3(e.x, 0f, 0f), ay = q * new Vector3(0f, e.y, 0f), az = q * new Vector3(0f, 0f, e.z);
			half = new Vector3(
				System.Math.Abs(ax.x) + System.Math.Abs(ay.x) + System.Math.Abs(az.x),
				System.Math.Abs(ax.y) + System.Math.Abs(ay.y) + System.Math.Abs(az.y),
				System.Math.Abs(ax.z) + System.Math.Abs(ay.z) + System.Math.Abs(az.z));
			return false;
		}
	}
}
