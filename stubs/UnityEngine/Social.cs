// Stand-in for the Unity 4 engine: Social, standing in for the platform's leaderboard service (a sign-in service,
// not rebuilt). It keeps the best score reported to each board for as long as the process runs, and
// ShowLeaderboardUI logs each board with its best score.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Social
	{
		static readonly Dictionary<string, long> s_Best = new Dictionary<string, long>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!s_Best.TryGetValue(board, out best) || score > best) s_Best[board] = score;
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			foreach (KeyValuePair<string, long> board in s_Best) Debug.Log("Leaderboard " + board.Key + ": " + board.Value);
		}
	}
}
