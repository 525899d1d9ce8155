// Stand-in for the Unity 4 engine: Input, Touch, TouchPhase. Input is what the host fed (EngineHost.SetTouches/SetMouse/
// PressButton), latched at the start of each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity's TouchPhase also has Canceled, which this stub never reports.
	/// </summary>
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	/// <summary>
	/// Unity's Touch also carries deltaPosition, deltaTime and tapCount, which this stub lacks.
	/// </summary>
	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		// Fed by the host; held until changed.
		// Fed touches by finger id.
		internal static SortedDictionary<int, Vector2> s_FedTouches = new SortedDictionary<int, Vector2>();
		internal static Vector2 s_FedMouse;
		internal static bool s_FedMouseDown;
		internal static HashSet<string> s_PendingButtons = new HashSet<string>();
		// Latched for the current frame.
		static SortedDictionary<int, Vector2> s_Held = new SortedDictionary<int, Vector2>();
		static Touch[] s_Touches = new Touch[0];
		static Vector2 s_Mouse;
		static bool s_MouseHeld, s_MouseDown;
		static HashSet<string> s_Buttons = new HashSet<string>();

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static Vector3 mousePosition { get { return new Vector3(s_Mouse.x, s_Mouse.y, 0f); } }
		/// <summary>
		/// Only button 0 can read true here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
		public static bool GetButtonDown(string buttonName) { return s_Buttons.Contains(buttonName); }

		// The mouse (bottom-left origin) going down this frame and touches beginning this frame, for GUI clicks.
		internal static IEnumerable<Vector2> Internal_Presses()
		{
			if (s_MouseDown) yield return s_Mouse;
			foreach (Touch t in s_Touches) if (t.phase == TouchPhase.Began) yield return t.position;
		}

		internal static void Internal_BeginFrame()
		{
			List<Touch> list = new List<Touch>();
			foreach (KeyValuePair<int, Vector2> fed in s_FedTouches)
			{
				Vector2 p = fed.Value, held;
				TouchPhase phase = !s_Held.TryGetValue(fed.Key, out held) ? TouchPhase.Began : p.x == held.x && p.y == held.y ? TouchPhase.Stationary : TouchPhase.Moved;
				list.Add(new Touch { fingerId = fed.Key, position = p, phase = phase });
			}
			foreach (KeyValuePair<int, Vector2> held in s_Held)
				if (!s_FedTouches.ContainsKey(held.Key)) list.Add(new Touch { fingerId = held.Key, position = held.Value, phase = TouchPhase.Ended });
			s_Touches = list.ToArray();
			s_Held = new SortedDictionary<int, Vector2>(s_FedTouches);
			s_Mouse = s_FedMouse;
			s_MouseDown = s_FedMouseDown && !s_MouseHeld;
			s_MouseHeld = s_FedMouseDown;
			s_Buttons = s_PendingButtons;
			s_PendingButtons = new HashSet<string>();
			if (s_MouseDown) s_Buttons.Add("Fire1");
		}

		internal static void Internal_EndFrame() { s_Buttons.Clear(); s_MouseDown = false; }

		internal static void Internal_Reset()
		{
			s_FedTouches.Clear();
			s_Held.Clear();
			s_Touches = new Touch[0];
			s_FedMouse = s_Mouse = Vector2.zero;
			s_FedMouseDown = s_MouseHeld = s_MouseDown = false;
			s_PendingButtons.Clear();
			s_Buttons.Clear();
		}
	}
}
