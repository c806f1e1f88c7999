using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps instances of prefabs for reuse: Take gives one out, active; Pull puts it back, inactive
/// under the pool's object; Restart puts back every one that is out. The scene puts it on an empty
/// object.
/// </summary>
public class ObjectsPool : MonoBehaviour
{
	#region Fields

	public static ObjectsPool Instance { get; private set; }

	private readonly Dictionary<Transform, List<Transform>> free = new Dictionary<Transform, List<Transform>>();
	private readonly Dictionary<Transform, Transform> prefabs = new Dictionary<Transform, Transform>();
	private readonly List<Transform> taken = new List<Transform>();

	#endregion

	private void Awake()
	{
		Instance = this;
	}

	public void Restart()
	{
		foreach (var obj in taken.ToArray())
		{
			Pull(obj);
		}
	}

	/// <summary>
	/// An instance of prefab, a free one when there is one, else a new one.
	/// </summary>
	public static Transform Take(Transform prefab)
	{
		List<Transform> list;
		if (!Instance.free.TryGetValue(prefab, out list))
		{
			list = new List<Transform>();
			Instance.free.Add(prefab, list);
		}
		Transform obj;
		if (list.Count > 0)
		{
			obj = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
		}
		else
		{
			obj = (Transform)Instantiate(prefab);
			Instance.prefabs.Add(obj, prefab);
		}
		Instance.taken.Add(obj);
		obj.gameObject.SetActive(true);
		return obj;
	}

	/// <summary>
	/// Puts an instance that Take gave out back in the pool.
	/// </summary>
	public static void Pull(Transform obj)
	{
		Instance.taken.Remove(obj);
		Instance.free[Instance.prefabs[obj]].Add(obj);
		obj.gameObject.SetActive(false);
		obj.parent = Instance.transform;
	}
}
