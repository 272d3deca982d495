// Stands in for the Google Play Games plug-in, which needs an Android device and Google's servers:
// sign-in always succeeds for the local player; scores and achievement progress are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : LocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine("play games: signed in");
			callback(true);
		}
	}

	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public PlayGamesLocalUser localUser { get; } = new PlayGamesLocalUser();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		public void Authenticate(Action<bool> callback) => localUser.Authenticate(callback);

		public void SignOut() => localUser.authenticated = false;

		/// <summary>Keeps the best score of each board.</summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (localUser.authenticated && (!scores.TryGetValue(board, out var best) || score > best))
				scores[board] = score;
			callback(localUser.authenticated);
		}

		public void ReportProgress(string achievementID, double percent, Action<bool> callback)
		{
			if (localUser.authenticated)
				progress[achievementID] = Math.Max(percent, progress.GetValueOrDefault(achievementID));
			callback(localUser.authenticated);
		}

		public void ShowLeaderboardUI() =>
			Console.WriteLine("leaderboard:" + string.Concat(scores.Select(s => $" {s.Key} = {s.Value};")));

		public void ShowAchievementsUI() =>
			Console.WriteLine("achievements:" + string.Concat(progress.Select(p => $" {p.Key} = {p.Value}%;")));
	}
}
