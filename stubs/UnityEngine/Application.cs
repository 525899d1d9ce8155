// Stand-in for the Unity 4 engine: Application (level loading at the end of the frame, OpenURL recorded).
using System;
using System.Globalization;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		// The language of the host's UI culture.
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "en": return SystemLanguage.English;
					case "ja": return SystemLanguage.Japanese;
					default: return SystemLanguage.Unknown;
				}
			}
		}
		public static void LoadLevel(string name) { EngineLoop.s_PendingLevel = name; }
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
			EngineHost.OpenedUrls.Add(url);
		}
	}

	public enum SystemLanguage { English, Japanese, Unknown }
}
