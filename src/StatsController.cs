using UnityEngine;

/// <summary>
/// The run's figures, and the records and totals kept in PlayerPrefs. Records and totals change
/// only at game over, so during a run Score can be compared with HighestScore. The footballs total
/// is also the store's coins.
/// </summary>
public class StatsController
{
	#region Constants

	private const int DistancePoints = 10;
	private const int BottlePoints = 5;

	#endregion

	#region Singleton

	public static readonly StatsController Instance = new StatsController();

	#endregion

	#region Current run

	public int Score { get; private set; }
	public int Multiplier { get; private set; }
	public int BottlesCount { get; private set; }

	/// <summary>
	/// Terrain parts passed.
	/// </summary>
	public int Distance { get; private set; }

	private int distanceOnDragon;

	#endregion

	#region Records and totals

	public int HighestScore { get { return PlayerPrefs.GetInt("HighestScore"); } private set { PlayerPrefs.SetInt("HighestScore", value); } }
	public int LongestFly { get { return PlayerPrefs.GetInt("LongestFly"); } private set { PlayerPrefs.SetInt("LongestFly", value); } }
	public int MaxBottles { get { return PlayerPrefs.GetInt("MaxBottles"); } private set { PlayerPrefs.SetInt("MaxBottles", value); } }

	public int TotalGames { get { return PlayerPrefs.GetInt("TotalGames"); } private set { PlayerPrefs.SetInt("TotalGames", value); } }
	public int TotalDistance { get { return PlayerPrefs.GetInt("TotalDistance"); } private set { PlayerPrefs.SetInt("TotalDistance", value); } }
	public int TotalBottles { get { return PlayerPrefs.GetInt("TotalBottles"); } private set { PlayerPrefs.SetInt("TotalBottles", value); } }

	/// <summary>
	/// The pro upgrade's purchase flag; nothing in the game sets it.
	/// </summary>
	public bool IsGameUpgradedToProVersion
	{
		get { return PlayerPrefs.GetInt("IsGameUpgradedToProVersion") == 1; }
	}

	#endregion

	#region Reports

	public void ResetCurrentGameStats()
	{
		Score = 0;
		Multiplier = 1;
		BottlesCount = 0;
		Distance = 0;
		distanceOnDragon = 0;
	}

	public void ReportDistance(int parts)
	{
		Distance += parts;
		Score += parts * DistancePoints * Multiplier;
	}

	public void ReportDistanceOnDragon(int parts)
	{
		distanceOnDragon += parts;
	}

	/// <summary>
	/// With the juice on, a football counts twice.
	/// </summary>
	public void ReportBottle(bool withWineBooster)
	{
		var bottles = withWineBooster ? 2 : 1;
		BottlesCount += bottles;
		Score += bottles * BottlePoints * Multiplier;
	}

	/// <summary>
	/// Each power-up taken raises the run's multiplier by one.
	/// </summary>
	public void ReportPowerUpTaken(PowerUp.PowerUpType type)
	{
		Multiplier += 1;
	}

	public void ReportGameOver()
	{
		TotalGames += 1;
		TotalDistance += Distance;
		TotalBottles += BottlesCount;

		HighestScore = Mathf.Max(HighestScore, Score);
		LongestFly = Mathf.Max(LongestFly, Distance);
		MaxBottles = Mathf.Max(MaxBottles, BottlesCount);
	}

	#endregion

	#region Store

	public void BuyBottleOnStore(int bottles)
	{
		TotalBottles += bottles;
	}

	/// <summary>
	/// Pays with footballs: takes them and answers true only when there are enough.
	/// </summary>
	public static bool TakeBottleLikeGameCoins(int bottles)
	{
		if (Instance.TotalBottles < bottles)
		{
			return false;
		}
		Instance.TotalBottles -= bottles;
		return true;
	}

	#endregion
}
