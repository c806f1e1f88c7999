using UnityEngine;

/// <summary>
/// Marks a collider as the floor the player runs on.
/// </summary>
public class Floor : MonoBehaviour
{
	public static bool IsFloor(GameObject go)
	{
		return go.GetComponent<Floor>() != null;
	}
}
