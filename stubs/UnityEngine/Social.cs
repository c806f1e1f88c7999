// Stand-in for the Unity engine: the Social API and its local platform, which keeps the best score per
// leaderboard and the achievements' progress and prints what its screens would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		private static ISocialPlatform active;

		/// <summary>A local platform until a plug-in activates another.</summary>
		public static ISocialPlatform Active
		{
			get { return active ?? (active = new Local()); }
			set { active = value; }
		}
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Unity's IUserProfile also has isFriend, state and image, which this stub leaves out.
	/// </summary>
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	/// <summary>
	/// Unity's ILocalUser also has friends and underage, left out here.
	/// </summary>
	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IScore
	{
		string leaderboardID { get; set; }
		long value { get; set; }
		string userID { get; }
		DateTime date { get; }
		string formattedValue { get; }
		int rank { get; }
		void ReportScore(Action<bool> callback);
	}

	/// <summary>
	/// Fewer members than Unity's ISocialPlatform, which also loads users and achievements and
	/// creates leaderboards and achievements.
	/// </summary>
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadScores(string leaderboardID, Action<IScore[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
		void Authenticate(ILocalUser user, Action<bool> callback);
		bool GetAuthenticated(ILocalUser user);
	}

	/// <summary>The platform of a local player: sign-in succeeds, scores and progress are kept in memory.</summary>
	public class Local : ISocialPlatform
	{
		private readonly LocalUser user;
		private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
		private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		public Local() { user = new LocalUser(this); }

		/// <summary>The name its screens print under.</summary>
		protected virtual string Title { get { return "Leaderboards"; } }

		public ILocalUser localUser { get { return user; } }

		public void Authenticate(ILocalUser localUser, Action<bool> callback)
		{
			user.authenticated = true;
			callback(true);
		}

		public bool GetAuthenticated(ILocalUser localUser) { return user.authenticated; }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!bestScores.TryGetValue(board, out best) || score > best) bestScores[board] = score;
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			double kept;
			if (!achievements.TryGetValue(achievementID, out kept) || progress > kept) achievements[achievementID] = progress;
			callback(true);
		}

		public void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			long best;
			callback(bestScores.TryGetValue(leaderboardID, out best)
				? new IScore[] { new Score(this, leaderboardID, best, user.id) }
				: new IScore[0]);
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine(Title + " leaderboard: " + (bestScores.Count == 0 ? "no scores"
				: string.Join("; ", bestScores.Select(s => s.Key + " #1 " + user.userName + " " + s.Value))));
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine(Title + " achievements: " + (achievements.Count == 0 ? "none"
				: string.Join("; ", achievements.Select(a => a.Key + " " + a.Value + "%"))));
		}

		private class LocalUser : ILocalUser
		{
			private readonly Local platform;
			public LocalUser(Local platform) { this.platform = platform; }
			public bool authenticated { get; set; }
			public string userName { get { return "Local Player"; } }
			public string id { get { return "local"; } }
			public void Authenticate(Action<bool> callback) { platform.Authenticate(this, callback); }
		}

		private class Score : IScore
		{
			private readonly Local platform;
			public Score(Local platform, string leaderboardID, long value, string userID)
			{
				this.platform = platform;
				this.leaderboardID = leaderboardID;
				this.value = value;
				this.userID = userID;
				date = DateTime.Now;
			}
			public string leaderboardID { get; set; }
			public long value { get; set; }
			public string userID { get; private set; }
			public DateTime date { get; private set; }
			public string formattedValue { get { return value.ToString("N0"); } }
			public int rank { get { return 1; } }
			public void ReportScore(Action<bool> callback) { platform.ReportScore(value, leaderboardID, callback); }
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>Game Center is iOS only; the scripts name the namespace and reach it through Social on iOS alone.</summary>
	public static class GameCenterPlatform
	{
	}
}
