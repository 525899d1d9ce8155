// Stand-in for the Unity 4 engine: immediate-mode GUI without a renderer. A Button is true when a click of this frame
// (mouse going down or a touch beginning) lands in its rect, in GUI coordinates (y down) with group and window
// offsets; the first control hit takes the click. Texts drawn in the latest OnGUI pass are kept in EngineHost.GuiShown.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		// The current group: its offset and its visible (clipping) area in screen GUI coordinates.
		struct Area { public float x, y; public Rect clip; }

		static GUISkin s_Skin, s_DefaultSkin;
		static Area s_Area;
		static readonly Stack<Area> s_Groups = new Stack<Area>();
		static readonly List<Vector2> s_Clicks = new List<Vector2>();
		internal static readonly List<string> s_Shown = new List<string>();

		public static GUISkin skin
		{
			get { return s_Skin != null ? s_Skin : s_DefaultSkin ?? (s_DefaultSkin = new GUISkin()); }
			set { s_Skin = value; }
		}

		public static bool Button(Rect position, string text) { Show(text); return Click(position); }
		public static bool Button(Rect position, Texture image) { return Click(position); }
		public static void Label(Rect position, string text) { Show(text); }
		public static string TextArea(Rect position, string text) { Show(text); return text; }
		public static void DrawTexture(Rect position, Texture image) {}

		public static void BeginGroup(Rect position) { s_Groups.Push(s_Area); s_Area = Inner(s_Area, position); }
		public static void EndGroup() { s_Area = s_Groups.Pop(); }

		// Windows sit on top of the rest in screen coordinates: func draws inside the window, and a click inside the
		// window that no control took is used by the window.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Show(text);
			Area outer = s_Area;
			s_Area = Inner(ScreenArea(), clientRect);
			Area window = s_Area;
			try { func(id); }
			finally { s_Area = outer; }
			s_Clicks.RemoveAll(p => window.clip.Contains(p));
			return clientRect;
		}

		static Area ScreenArea() { return new Area { clip = new Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height) }; }

		static Area Inner(Area a, Rect r)
		{
			float x = a.x + r.x, y = a.y + r.y;
			float x0 = System.Math.Max(x, a.clip.x), y0 = System.Math.Max(y, a.clip.y);
			float x1 = System.Math.Min(x + r.width, a.clip.xMax), y1 = System.Math.Min(y + r.height, a.clip.yMax);
			return new Area { x = x, y = y, clip = new Rect(x0, y0, System.Math.Max(0f, x1 - x0), System.Math.Max(0f, y1 - y0)) };
		}

		static bool Click(Rect r)
		{
			Rect rect = new Rect(s_Area.x + r.x, s_Area.y + r.y, r.width, r.height);
			int i = s_Clicks.FindIndex(p => rect.Contains(p) && s_Area.clip.Contains(p));
			if (i < 0) return false;
			s_Clicks.RemoveAt(i);
			return true;
		}

		static void Show(string text) { if (!string.IsNullOrEmpty(text)) s_Shown.Add(text); }

		internal static void Internal_BeginFrame()
		{
			s_Groups.Clear();
			s_Area = ScreenArea();
			s_Shown.Clear();
			s_Clicks.Clear();
			foreach (Vector2 p in Input.Internal_Presses()) s_Clicks.Add(new Vector2(p.x, UnityEngine.Screen.height - p.y));
		}

		internal static void Internal_Reset() { s_Skin = s_DefaultSkin = null; s_Groups.Clear(); s_Clicks.Clear(); s_Shown.Clear(); }
	}

	public class GUISkin : Object
	{
		public GUIStyle textArea = new GUIStyle();
	}

	public class GUIStyle
	{
		public Font font;
	}

	public class Font : Object
	{
	}
}
