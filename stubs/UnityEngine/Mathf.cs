// Stand-in for the Unity 4 engine: Mathf.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : (v > max ? max : v); }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		/// <summary>
		/// Unity also clamps this result to 0..length; this stub does not.
		/// </summary>
		public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
		// Shortest difference between two angles in degrees, in -180..180.
		public static float DeltaAngle(float current, float target)
		{
			float d = Repeat(target - current, 360f);
			return d > 180f ? d - 360f : d;
		}
	}
}
