// Stand-in for the Nextpeer tournaments plug-in: a local tournament that keeps the score reported and prints its start, scores and end.
using System;
using UnityEngine;

public static class Nextpeer
{
	private static bool inTournament;
	private static uint tournamentScore;

	internal static void StartTournament()
	{
		inTournament = true;
		tournamentScore = 0;
		Console.WriteLine("Nextpeer: tournament started");
	}

	/// <summary>
	/// Outside a tournament the score goes nowhere, as with the service.
	/// </summary>
	public static void ReportScoreForCurrentTournament(uint score)
	{
		if (inTournament)
		{
			tournamentScore = score;
			Console.WriteLine("Nextpeer: score " + score);
		}
	}

	public static bool IsCurrentlyInTournament()
	{
		return inTournament;
	}

	public static void ReportControlledTournamentOverWithScore(uint score)
	{
		tournamentScore = score;
		inTournament = false;
		Console.WriteLine("Nextpeer: tournament over, final score " + tournamentScore);
	}
}

public class NextpeerGameManager
{
	private static readonly NextpeerGameManager instance = new NextpeerGameManager();

	public static NextpeerGameManager GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Starts a tournament and loads the run level, as the service does when a tournament begins.
	/// </summary>
	public void LaunchNextpeerGame()
	{
		Nextpeer.StartTournament();
		Application.LoadLevel(1);
	}
}
