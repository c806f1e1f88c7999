using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the scenery beside the track: on each part TerrainController lays it puts a building taken
/// from buildingPrefabs through ObjectsPool on either side, sideOffset units from the track's
/// centre, and sends back to the pool the buildings the part held before. The scene gives it
/// buildingPrefabs and sideOffset.
/// </summary>
public class BuildingsController : MonoBehaviour
{
	#region Fields

	public static BuildingsController Instance { get; private set; }

	public Transform[] buildingPrefabs;
	public float sideOffset;

	private readonly Dictionary<TerrainPart, List<Transform>> buildings = new Dictionary<TerrainPart, List<Transform>>();

	#endregion

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Forgets the buildings laid: ObjectsPool.Restart has taken them back.
	/// </summary>
	public void Restart()
	{
		buildings.Clear();
	}

	public void Fill(TerrainPart part)
	{
		List<Transform> list;
		if (buildings.TryGetValue(part, out list))
		{
			foreach (var building in list)
			{
				ObjectsPool.Pull(building);
			}
			list.Clear();
		}
		else
		{
			list = new List<Transform>();
			buildings.Add(part, list);
		}
		for (var side = -1; side <= 1; side += 2)
		{
			var building = ObjectsPool.Take(buildingPrefabs[Random.Range(0, buildingPrefabs.Length)]);
			building.parent = part.transform;
			building.localRotation = Quaternion.identity;
			building.localPosition = new Vector3(side * sideOffset, 0, TerrainPart.Length / 2);
			list.Add(building);
		}
	}
}
