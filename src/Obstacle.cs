using UnityEngine;

/// <summary>
/// Root component of an obstacle or pick-up prefab (HidrancesProperties.obstacles); its trigger
/// BoxCollider is on a child. Hazards crash the player unless avoided by AvoidWay; pick-ups and
/// PortalEnd are not hazards.
/// </summary>
public class Obstacle : MonoBehaviour
{
	#region Types

	/// <summary>
	/// PersonController names these by value: keep the order.
	/// </summary>
	public enum ObstacleType
	{
		Obstacle,
		Arc,
		Dragon,
		DragonRight,
		DragonLeft,
		Portal,
		Alcohol,
		Claw,
		Bonus,
		Bridge,
		WineBooster,
		GoldenStaff,
		ArcLanterns,
		DragonsFire,
		PortalEnd,
		ArcLeft,
		ArcMiddle,
		ArcRight
	}

	public enum ObstacleAvoidWay
	{
		None,
		Up,
		Down,
		UpDown
	}

	#endregion

	#region Fields

	public ObstacleType Type;
	public ObstacleAvoidWay AvoidWay;

	#endregion

	#region Kinds

	public static bool IsPickUp(ObstacleType type)
	{
		return type == ObstacleType.Alcohol || type == ObstacleType.Bonus || IsPowerUpPickUp(type);
	}

	public static bool IsPowerUpPickUp(ObstacleType type)
	{
		return type == ObstacleType.Portal || type == ObstacleType.Claw || type == ObstacleType.WineBooster || type == ObstacleType.GoldenStaff;
	}

	public static bool IsHazard(ObstacleType type)
	{
		return !IsPickUp(type) && type != ObstacleType.PortalEnd;
	}

	#endregion

	#region Static methods

	/// <summary>
	/// The hazard on go or on one of its parents, or null.
	/// </summary>
	public static Obstacle ObstacleRecursively(GameObject go)
	{
		for (var t = go.transform; t != null; t = t.parent)
		{
			var obstacle = t.GetComponent<Obstacle>();
			if (obstacle != null)
			{
				return IsHazard(obstacle.Type) ? obstacle : null;
			}
		}
		return null;
	}

	public static bool IsAlcohol(GameObject go)
	{
		return IsOfType(go, ObstacleType.Alcohol);
	}

	public static bool IsWineBooster(GameObject go)
	{
		return IsOfType(go, ObstacleType.WineBooster);
	}

	public static bool IsGoldenStaff(GameObject go)
	{
		return IsOfType(go, ObstacleType.GoldenStaff);
	}

	public static bool IsPortal(GameObject go)
	{
		return IsOfType(go, ObstacleType.Portal);
	}

	public static bool IsClaw(GameObject go)
	{
		return IsOfType(go, ObstacleType.Claw);
	}

	private static bool IsOfType(GameObject go, ObstacleType type)
	{
		var obstacle = go.GetComponent<Obstacle>();
		return obstacle != null && obstacle.Type == type;
	}

	#endregion
}
