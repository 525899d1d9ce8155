// Stand-in for the Unity 4 engine: RaycastHit.
namespace UnityEngine
{
	/// <summary>
	/// Unity's RaycastHit also has normal, collider and rigidbody; this one does not.
	/// </summary>
	public struct RaycastHit
	{
		internal Vector3 m_Point;
		internal float m_Distance;
		internal Collider m_Collider;

		public Vector3 point { get { return m_Point; } }
		public float distance { get { return m_Distance; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
	}
}
