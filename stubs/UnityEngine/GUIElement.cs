// Stand-in for the Unity 4 engine: GUIElement, GUITexture, GUIText. The object's position is its viewport position;
// a GUITexture covers (pos.x*Screen.width + pixelInset.x, pos.y*Screen.height + pixelInset.y, inset width, height).
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return Internal_ScreenRect().Contains(screenPosition); }
		internal virtual Rect Internal_ScreenRect() { return new Rect(); }
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;

		internal override Rect Internal_ScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Font font;
		public Vector2 pixelOffset;
	}

	public static class Screen
	{
		internal const int DefaultWidth = 480, DefaultHeight = 320;
		public static int width { get; internal set; } = DefaultWidth;
		public static int height { get; internal set; } = DefaultHeight;
	}
}
