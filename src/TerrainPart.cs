using UnityEngine;

/// <summary>
/// A piece of track, Length units long along its forward, laid and numbered by TerrainController.
/// It sits beside Floor on the part's root, whose floor BoxCollider has its top at local y 0 and
/// spans local z 0..Length, so that PersonController's downward ray finds it.
/// </summary>
public class TerrainPart : MonoBehaviour
{
	public const float Length = 8f;

	/// <summary>
	/// Degrees the track turns over the part; 0 on the straight parts TerrainController lays.
	/// </summary>
	public float curvature;

	public int IndexNumber { get; set; }
}
