// Stand-in for the Google Play Games plug-in: the engine's local Social platform under its name; it keeps the best score per leaderboard and the achievements' progress, and prints what its screens would show.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		/// <summary>
		/// Makes a platform the engine's Social platform. Once active it stays, so what it keeps
		/// outlives level loads as the service's servers would.
		/// </summary>
		public static PlayGamesPlatform Activate()
		{
			if (!(Social.Active is PlayGamesPlatform))
			{
				Social.Active = new PlayGamesPlatform();
			}
			return (PlayGamesPlatform)Social.Active;
		}

		protected override string Title
		{
			get { return "Google Play Games"; }
		}
	}
}
