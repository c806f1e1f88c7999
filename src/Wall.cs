using UnityEngine;

/// <summary>
/// Marks a collider as a wall beside the player's way.
/// </summary>
public class Wall : MonoBehaviour
{
	public static bool IsWall(GameObject go)
	{
		return go.GetComponent<Wall>() != null;
	}
}
