// Stand-in for the Unity 4 engine: Renderer (told when it comes into or leaves a camera's view), Material, Texture, Texture2D,
// ParticleEmitter (values kept, nothing drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_Materials = { new Material() };
		bool m_Instanced, m_Visible;

		// As in Unity, reading materials gives this renderer its own copies of the shared materials.
		public Material[] materials
		{
			get
			{
				if (!m_Instanced) { m_Materials = System.Array.ConvertAll(m_Materials, m => new Material(m)); m_Instanced = true; }
				return (Material[])m_Materials.Clone();
			}
			set { m_Materials = (Material[])value.Clone(); m_Instanced = true; }
		}
		// Assigning puts that very material in the first slot.
		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { Material[] m = materials; if (m.Length == 0) m = new Material[1]; m[0] = value; m_Materials = m; }
		}

		protected internal override void Internal_Cloned(Component original) { m_Instanced = m_Visible = false; }

		// After LateUpdate: a renderer whose position came into an enabled camera's view, or left the last one, is told.
		internal static void Internal_Cull()
		{
			Camera[] cameras = Camera.allCameras;
			foreach (GameObject go in GameObject.Internal_All)
				if (!go.Internal_Destroyed && go.Internal_ActiveInHierarchy)
					foreach (Component c in go.Internal_Components.ToArray())
					{
						Renderer r = c as Renderer;
						if (r == null || r.Internal_Destroyed) continue;
						bool seen = r.enabled && System.Array.Exists(cameras, cam => cam.Internal_Sees(r.transform.position));
						if (seen == r.m_Visible) continue;
						r.m_Visible = seen;
						go.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
					}
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

		public Material() {}
		public Material(Material source) { name = source.name; color = source.color; m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets); }

		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return m_Offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
