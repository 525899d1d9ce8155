// Stand-in for the Unity 4 engine: Camera (perspective, full screen) and RenderSettings.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		const float NearClipPlane = 0.3f, FarClipPlane = 1000f;
		public float fieldOfView = 60f;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get { foreach (Camera c in Enabled()) if (c.gameObject.tag == "MainCamera") return c; return null; }
		}

		public static Camera[] allCameras { get { return new List<Camera>(Enabled()).ToArray(); } }

		static IEnumerable<Camera> Enabled()
		{
			foreach (GameObject go in GameObject.Internal_All)
				if (go.Internal_ActiveInHierarchy)
					foreach (Component c in go.Internal_Components)
						if (c is Camera cam && cam.enabled) yield return cam;
		}

		// From the near plane through the screen point (bottom-left origin), with the vertical field of view.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
			float w = h * Screen.width / Screen.height;
			Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * w, (2f * position.y / Screen.height - 1f) * h, 1f);
			Vector3 dir = transform.TransformDirection(local);
			return new Ray(transform.position + dir * NearClipPlane, dir);
		}

		// Whether a point is in view: between the clip planes and within the field of view.
		internal bool Internal_Sees(Vector3 p)
		{
			Vector3 d = p - transform.position;
			float z = Vector3.Dot(d, transform.forward), h = z * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
			return z >= NearClipPlane && z <= FarClipPlane && Mathf.Abs(Vector3.Dot(d, transform.up)) <= h
				&& Mathf.Abs(Vector3.Dot(d, transform.right)) <= h * Screen.width / Screen.height;
		}
	}

	public static class RenderSettings
	{
		public static Color fogColor = DefaultFogColor;
		public static float fogEndDistance = 300f;
		static Color DefaultFogColor { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

		internal static void Internal_Reset() { fogColor = DefaultFogColor; fogEndDistance = 300f; }
	}
}
