using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills each part TerrainController lays. It keeps requests per part index: from the part
/// FirstSectionPart on, every SectionLength parts, hazards in some lanes, a line of footballs
/// AlcoholPeriod parts apart in the lane left free and now and then a power-up pick-up after it.
/// It places them from HidrancesProperties' prefabs through ObjectsPool as children of their part,
/// in the part's middle: lanes PersonController's stripeWidth apart, hazards at their prefab's
/// height above the floor, footballs and pick-ups at the player's height. While the gloves are on,
/// footballs near the player come to it. The scene sets AlcoholPeriod; HidrancesProperties needs at
/// least one hazard prefab, and one each of Alcohol, PortalEnd, Portal, Claw, WineBooster and
/// GoldenStaff.
/// </summary>
public class ObstaclesController : MonoBehaviour
{
	#region Constants

	private const int FirstSectionPart = 6;
	private const int SectionLength = 6;
	private const float PowerUpChance = 0.3f;
	private const float MagnetRadius = 15f;
	private const float MagnetSpeed = 40f;

	#endregion

	#region Types

	private class Request
	{
		public Obstacle.ObstacleType type;
		public int stripe;
	}

	#endregion

	#region Fields

	public static ObstaclesController Instance { get; private set; }

	public int AlcoholPeriod = 1;

	private readonly Dictionary<int, List<Request>> requests = new Dictionary<int, List<Request>>();
	private readonly List<TerrainPart> parts = new List<TerrainPart>();
	private int clearUntil;

	#endregion

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Drops every request; ObjectsPool.Restart has taken back what was placed.
	/// </summary>
	public void Restart()
	{
		requests.Clear();
		parts.Clear();
		clearUntil = 0;
	}

	#region Requests

	/// <summary>
	/// Asks for an obstacle of type in lane stripe (the middle lane when null) on part index, placed
	/// at once when that part is laid.
	/// </summary>
	public static void AddObstacleRequest(Obstacle.ObstacleType type, int? stripe, int index)
	{
		var request = new Request { type = type, stripe = stripe ?? 0 };
		var part = Instance.parts.Find(p => p.IndexNumber == index);
		if (part != null)
		{
			Instance.Place(part, request);
			return;
		}
		List<Request> list;
		if (!Instance.requests.TryGetValue(index, out list))
		{
			list = new List<Request>();
			Instance.requests.Add(index, list);
		}
		list.Add(request);
	}

	/// <summary>
	/// Drops the requests for count parts from start, and no sections are made there.
	/// </summary>
	public static void RemoveObstacleRequests(int start, int count)
	{
		for (var i = start; i < start + count; i++)
		{
			Instance.requests.Remove(i);
		}
		Instance.clearUntil = Mathf.Max(Instance.clearUntil, start + count);
	}

	/// <summary>
	/// Sends back to the pool what is placed from the player's part on.
	/// </summary>
	public static void HideCurrentObstacles()
	{
		var current = TerrainController.Instance.PlayerPartIndex;
		foreach (var part in Instance.parts)
		{
			if (part.IndexNumber >= current)
			{
				Clear(part);
			}
		}
	}

	/// <summary>
	/// Moves the footballs ahead to the player's current height.
	/// </summary>
	public static void ReinitBottles()
	{
		var y = PersonController.Instance.StationaryPosition.y;
		foreach (var bottle in Instance.BottlesAhead())
		{
			bottle.position = new Vector3(bottle.position.x, y, bottle.position.z);
		}
	}

	private void Generate(int index)
	{
		if (index < FirstSectionPart || index < clearUntil || index % SectionLength != 0)
		{
			return;
		}
		var person = PersonController.Instance;
		var obstacles = HidrancesProperties.Instance.obstacles;
		var free = Random.Range(person.minStripe, person.maxStripe + 1);
		var hazards = obstacles.FindAll(o => Obstacle.IsHazard(o.Type));
		for (var stripe = person.minStripe; stripe <= person.maxStripe; stripe++)
		{
			if (stripe != free && Random.value < 0.5f)
			{
				AddObstacleRequest(hazards[Random.Range(0, hazards.Count)].Type, stripe, index);
			}
		}
		for (var i = 0; i <= SectionLength - 2; i += AlcoholPeriod)
		{
			AddObstacleRequest(Obstacle.ObstacleType.Alcohol, free, index + i);
		}
		if (Random.value < PowerUpChance)
		{
			var pickUps = obstacles.FindAll(o => Obstacle.IsPowerUpPickUp(o.Type));
			AddObstacleRequest(pickUps[Random.Range(0, pickUps.Count)].Type, free, index + SectionLength - 1);
		}
	}

	#endregion

	#region Placing

	/// <summary>
	/// Called by TerrainController for each part it lays: sends back what the part held, then places
	/// the part's requests.
	/// </summary>
	public void Fill(TerrainPart part)
	{
		if (!parts.Contains(part))
		{
			parts.Add(part);
		}
		Clear(part);
		Generate(part.IndexNumber);
		List<Request> list;
		if (requests.TryGetValue(part.IndexNumber, out list))
		{
			requests.Remove(part.IndexNumber);
			foreach (var request in list)
			{
				Place(part, request);
			}
		}
	}

	private void Place(TerrainPart part, Request request)
	{
		var prefabs = HidrancesProperties.Instance.obstacles.FindAll(o => o.Type == request.type);
		var prefab = prefabs[Random.Range(0, prefabs.Count)].transform;
		var obj = ObjectsPool.Take(prefab);
		obj.parent = part.transform;
		obj.localRotation = Quaternion.identity;
		obj.localPosition = new Vector3(request.stripe * PersonController.Instance.stripeWidth, prefab.position.y, TerrainPart.Length / 2);
		if (Obstacle.IsPickUp(request.type))
		{
			obj.position = new Vector3(obj.position.x, PersonController.Instance.StationaryPosition.y, obj.position.z);
		}
	}

	private static void Clear(TerrainPart part)
	{
		for (var i = part.transform.childCount - 1; i >= 0; i--)
		{
			var child = part.transform.GetChild(i);
			if (child.GetComponent<Obstacle>() != null)
			{
				ObjectsPool.Pull(child);
			}
		}
	}

	private List<Transform> BottlesAhead()
	{
		var current = TerrainController.Instance.PlayerPartIndex;
		var bottles = new List<Transform>();
		foreach (var part in parts)
		{
			for (var i = 0; part.IndexNumber >= current && i < part.transform.childCount; i++)
			{
				var child = part.transform.GetChild(i);
				if (Obstacle.IsAlcohol(child.gameObject))
				{
					bottles.Add(child);
				}
			}
		}
		return bottles;
	}

	#endregion

	/// <summary>
	/// While the gloves are on, footballs ahead within MagnetRadius of the player's collider move to
	/// it.
	/// </summary>
	private void Update()
	{
		if (!PowerUp.IsPowerUpAttached(PersonController.Instance.gameObject, PowerUp.PowerUpType.GoldenStaff))
		{
			return;
		}
		var box = PersonController.Instance.GetComponent<BoxCollider>();
		var target = box.transform.TransformPoint(box.center);
		foreach (var bottle in BottlesAhead())
		{
			if (Vector3.Distance(bottle.position, target) < MagnetRadius)
			{
				bottle.position = Vector3.MoveTowards(bottle.position, target, MagnetSpeed * Time.deltaTime);
			}
		}
	}
}
