// Stand-in for the Unity 4 engine: the host's input and screen feed, and the presentation's per-frame hooks.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public static void SetScreen(int w, int h) { Screen.width = w; Screen.height = h; }
		// Touch positions (bottom-left origin), held until changed; none = no touches.
		// SetTouches gives the fingers 0, 1, ... these positions and lifts the others.
		public static void SetTouches(params Vector2[] positions)
		{
			Input.s_FedTouches.Clear();
			for (int i = 0; i < positions.Length; i++) Input.s_FedTouches[i] = positions[i];
		}
		// One finger down (or moved) at a position, or lifted with null.
		public static void SetTouch(int fingerId, Vector2? position)
		{
			if (position.HasValue) Input.s_FedTouches[fingerId] = position.Value;
			else Input.s_FedTouches.Remove(fingerId);
		}
		public static void SetMouse(Vector2 pos, bool down) { Input.s_FedMouse = pos; Input.s_FedMouseDown = down; }
		// GetButtonDown(name) is true during the next frame only.
		public static void PressButton(string name) { Input.s_PendingButtons.Add(name); }
		// Texts (Label, TextArea, Button, Window title) drawn in the latest OnGUI pass.
		public static List<string> GuiShown { get { return GUI.s_Shown; } }
	}

	internal static partial class EngineLoop
	{
		static partial void InputBeginFrame() { Input.Internal_BeginFrame(); }
		static partial void GuiBeginFrame() { GUI.Internal_BeginFrame(); }
		static partial void InputEndFrame() { Input.Internal_EndFrame(); }
		static partial void PresentationReset()
		{
			Input.Internal_Reset();
			GUI.Internal_Reset();
			RenderSettings.Internal_Reset();
			AudioListener.volume = 1f;
			EngineHost.SetScreen(Screen.DefaultWidth, Screen.DefaultHeight);
		}
	}
}
