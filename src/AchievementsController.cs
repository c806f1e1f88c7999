/*
 * Reports an achievement as 100% complete to the active Social platform and keeps a per-run count
 * of reports. The count can be reset.
 */
using UnityEngine;

/// <summary>
/// The store's achievements, reported complete to the active Social platform.
/// </summary>
public static class AchievementsController
{
	#region Achievement ids

	public const string FullyUpgradeMagnetAchievementId = "FullyUpgradeMagnet";
	public const string FullyUpgradeSkyAchievementId = "FullyUpgradeSky";
	public const string FullyUpgradeBigBiteAchievementId = "FullyUpgradeBigBite";
	public const string FullyUpgradeShieldAchievementId = "FullyUpgradeShield";
	public const string UnlockHoverBoardAchievementId = "UnlockHoverBoard";
	public const string UnlockStolenCapeAchievementId = "UnlockStolenCape";
	public const string UnlockUFOFromPluto = "UnlockUFOFromPluto";

	#endregion

	/// <summary>
	/// Achievements reported since the run began.
	/// </summary>
	private static int achievementsInGame;

	public static void ReportAchievement(string id)
	{
		// The count rises before the platform answers, so it also counts reports that fail.
		achievementsInGame++;
		// Progress 100.0 marks the achievement complete. The callback logs the outcome along with
		// the running count.
		Social.ReportProgress(id, 100.0, success =>
		{
			Debug.Log("Achievement " + id + (success ? " reported" : " not reported") + ", " + achievementsInGame + " this run");
		});
	}

	public static void ResetAchievementsInGameCounter()
	{
		achievementsInGame = 0;
	}
}
