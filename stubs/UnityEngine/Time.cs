// Stand-in for the Unity 4 engine: Time (scaled game time, advanced by EngineHost.Step).
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}
}
