// Stand-in for the Unity 4 engine: PlayerPrefs (key=value lines in the file EngineHost.SetPrefsFile names).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();
		static string s_File;

		public static int GetInt(string key, int defaultValue = 0)
		{
			string s;
			int v;
			return s_Values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { s_Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void DeleteAll() { s_Values.Clear(); }
		public static void Save()
		{
			// With no file named, Save writes nothing and values last only in memory, whereas
			// Unity always writes them to storage.
			if (s_File == null) return;
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in s_Values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(s_File, lines);
		}

		// null = kept in memory only.
		internal static void Internal_Use(string path)
		{
			s_Values.Clear();
			s_File = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int i = line.IndexOf('=');
				if (i > 0) s_Values[line.Substring(0, i)] = line.Substring(i + 1);
			}
		}
	}
}
