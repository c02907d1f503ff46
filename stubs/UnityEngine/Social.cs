// Stand-in for Unity's Social leaderboard API: prints what was reported or shown.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("Leaderboard " + board + ": " + score);
			callback(true);
		}

		public static void ShowAchievementsUI() { Console.WriteLine("Achievements shown"); }
	}
}
