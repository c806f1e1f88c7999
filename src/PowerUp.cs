using System;
using UnityEngine;

/// <summary>
/// The power-up running on the player, added by AttachPowerUp and removed at the end of its
/// duration, which grows with the store level of its upgrade.
/// </summary>
public class PowerUp : MonoBehaviour
{
	#region Constants

	private const int BaseDuration = 10;
	private const int DurationPerLevel = 2;
	private const string DurationPlayerPrefsPrefix = "PowerUpDuration";

	#endregion

	#region Types

	public enum PowerUpType
	{
		GoldenStaff,
		WormHole,
		WineBooster,
		TigerClaw,
		None
	}

	#endregion

	#region Fields

	public PowerUpType powerUpType;

	private float startTime;
	private float duration;
	private Action onEnd;

	#endregion

	/// <summary>
	/// Share of the duration gone, 0..1.
	/// </summary>
	public float Progress
	{
		get
		{
			return (Time.time - startTime) / duration;
		}
	}

	#region Static methods

	/// <summary>
	/// Puts a power-up of type on go in place of one already on, and returns its duration in
	/// seconds. onEnd, when given, is called as it ends.
	/// </summary>
	public static float AttachPowerUp(GameObject go, PowerUpType type, Action onEnd)
	{
		var powerUp = go.GetComponent<PowerUp>();
		if (powerUp == null)
		{
			powerUp = go.AddComponent<PowerUp>();
		}
		powerUp.powerUpType = type;
		powerUp.startTime = Time.time;
		powerUp.duration = PlayerPrefs.GetInt(DurationPlayerPrefsPrefix + type, BaseDuration);
		powerUp.onEnd = onEnd;
		return powerUp.duration;
	}

	public static bool IsPowerUpAttached(GameObject go, PowerUpType type)
	{
		var powerUp = go.GetComponent<PowerUp>();
		return powerUp != null && powerUp.powerUpType == type;
	}

	/// <summary>
	/// Takes the power-up off go without calling its onEnd.
	/// </summary>
	public static void UnattachPowerUps(GameObject go)
	{
		var powerUp = go.GetComponent<PowerUp>();
		if (powerUp != null)
		{
			powerUp.Remove();
		}
	}

	/// <summary>
	/// Keeps the duration of type for its store upgrade level.
	/// </summary>
	public static void SetPowerUpDurationTimeForPowerUpType(PowerUpType type, int level)
	{
		PlayerPrefs.SetInt(DurationPlayerPrefsPrefix + type, BaseDuration + level * DurationPerLevel);
	}

	#endregion

	private void Update()
	{
		if (Progress < 1)
		{
			return;
		}
		var end = onEnd;
		Remove();
		if (end != null)
		{
			end();
		}
	}

	private void Remove()
	{
		powerUpType = PowerUpType.None;
		Destroy(this);
	}
}
