// Stand-in for the Unity 4 engine: Debug (log lines go to stdout, errors to stderr, both to EngineHost.Logged).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Console.WriteLine(line);
			EngineHost.Logged.Add(line);
		}
		public static void LogError(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Console.Error.WriteLine(line);
			EngineHost.Logged.Add(line);
		}
		// As the engine does with a script's exception: log it and go on.
		internal static void Internal_LogException(Exception e)
		{
			Console.Error.WriteLine(e);
			EngineHost.Logged.Add(e.GetType().Name + ": " + e.Message);
		}
	}
}
