using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the track: partsCount parts of terrainPartPrefab, numbered from 0, one after another along
/// its own forward from its own position, and moves each part the player has left PartsBehind
/// parts behind to the front with the next number. Each part laid is handed to ObstaclesController
/// and BuildingsController to be filled. The scene puts it at the start of the track at floor
/// height (the rebirth effect stands at its height), with the player over part 0, and gives it
/// terrainPartPrefab (see TerrainPart) and partsCount.
/// </summary>
public class TerrainController : MonoBehaviour
{
	#region Constants

	private const int PartsBehind = 2;

	#endregion

	#region Fields

	public static TerrainController Instance { get; private set; }

	public TerrainPart terrainPartPrefab;
	public int partsCount;

	private readonly List<TerrainPart> parts = new List<TerrainPart>();
	private int nextIndex;

	#endregion

	/// <summary>
	/// Number of the part under the player, counted along the straight track.
	/// </summary>
	public int PlayerPartIndex
	{
		get
		{
			return Mathf.FloorToInt(transform.InverseTransformPoint(PersonController.PlayerPosition).z / TerrainPart.Length);
		}
	}

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Lays every part again from number 0.
	/// </summary>
	public void Restart()
	{
		while (parts.Count < partsCount)
		{
			parts.Add((TerrainPart)Instantiate(terrainPartPrefab));
		}
		nextIndex = 0;
		foreach (var part in parts)
		{
			Lay(part);
		}
	}

	private void Update()
	{
		var behind = PlayerPartIndex - PartsBehind;
		foreach (var part in parts)
		{
			if (part.IndexNumber < behind)
			{
				Lay(part);
			}
		}
	}

	private void Lay(TerrainPart part)
	{
		part.IndexNumber = nextIndex++;
		part.transform.rotation = transform.rotation;
		part.transform.position = transform.position + transform.forward * (part.IndexNumber * TerrainPart.Length);
		ObstaclesController.Instance.Fill(part);
		BuildingsController.Instance.Fill(part);
	}
}
