// Stand-in for the Unity 4 engine: the host surface that play/ and the tests drive (frames, scenes, prefs, logs).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public static List<string> Logged { get; } = new List<string>();
		public static List<string> OpenedUrls { get; } = new List<string>();

		static string s_ResourcesRoot;
		// The Resources folder: the first Resources/ found walking up from the program.
		public static string ResourcesRoot
		{
			get
			{
				if (s_ResourcesRoot != null) return s_ResourcesRoot;
				for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return s_ResourcesRoot = Path.Combine(d.FullName, "Resources");
				return s_ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
			}
		}

		// Destroys everything (DontDestroyOnLoad too), time back to 0, scenes, prefs (back in memory only),
		// resources, input, physics, network and logs cleared.
		public static void Reset()
		{
			EngineLoop.Reset();
			s_ResourcesRoot = null;
		}
		public static void Step(float dt) { EngineLoop.Step(dt); }
		public static void Run(float seconds, float dt = 0.02f)
		{
			for (int n = (int)Math.Ceiling(seconds / dt - 1e-3); n > 0; n--) EngineLoop.Step(dt);
		}
		public static void RegisterScene(string name, Action builder) { EngineLoop.s_Scenes[name] = builder; }
		public static void SetPrefsFile(string path) { PlayerPrefs.Internal_Use(path); }
	}
}
