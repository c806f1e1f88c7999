using System;
using UnityEngine;

/// <summary>
/// A timed change of an object's position, or of an abstract vector its caller reads, added as a
/// component by AddMotion; it calls OnEnd and removes itself when it ends.
/// </summary>
public class Motion : MonoBehaviour
{
	#region Types

	public enum MotionType
	{
		Position,
		Abstract
	}

	public enum BehaviourType
	{
		To,
		FromTo
	}

	public enum FunctionType
	{
		Linear,
		Smooth
	}

	#endregion

	#region Fields

	private MotionType motionType;
	private BehaviourType behaviourType;
	private FunctionType functionType;
	private float time;
	private float startTime;
	private Vector3 from;
	private Vector3 to;
	private bool local;
	private bool moveY;
	private bool moveZ;
	private bool loop;
	private bool started;

	public event Action OnEnd;

	#endregion

	/// <summary>
	/// The motion's current value; for a Position motion, the position it sets.
	/// </summary>
	public Vector3 AbstractVector { get; private set; }

	#region Static methods

	/// <summary>
	/// Adds a motion of time seconds that starts after delay. To runs from the current value to
	/// first (second is not used); FromTo from first to second. local: the local position is moved;
	/// moveY, moveZ: y and z are moved too, x always is; replace: position motions already on target
	/// are removed first; loop: it starts again instead of ending.
	/// </summary>
	public static Motion AddMotion(GameObject target, MotionType motionType, BehaviourType behaviourType, FunctionType functionType, float time, float delay,
	                               Vector3 first, Vector3 second, bool local, bool moveY = true, bool moveZ = true, bool replace = false, bool loop = false)
	{
		if (replace)
		{
			RemoveMotions(target, m => m.motionType == MotionType.Position);
		}
		var motion = target.AddComponent<Motion>();
		motion.motionType = motionType;
		motion.behaviourType = behaviourType;
		motion.functionType = functionType;
		motion.time = time;
		motion.startTime = Time.time + delay;
		motion.from = first;
		motion.to = behaviourType == BehaviourType.To ? first : second;
		if (behaviourType == BehaviourType.FromTo)
		{
			motion.AbstractVector = first;
		}
		motion.local = local;
		motion.moveY = moveY;
		motion.moveZ = moveZ;
		motion.loop = loop;
		return motion;
	}

	/// <summary>
	/// Removes the motions on go without calling their OnEnd.
	/// </summary>
	public static void RemoveMotions(GameObject go)
	{
		RemoveMotions(go, m => true);
	}

	private static void RemoveMotions(GameObject go, Predicate<Motion> match)
	{
		foreach (var motion in go.GetComponents<Motion>())
		{
			if (match(motion))
			{
				motion.Remove();
			}
		}
	}

	#endregion

	private Vector3 Current
	{
		get
		{
			if (motionType == MotionType.Abstract)
			{
				return AbstractVector;
			}
			return local ? transform.localPosition : transform.position;
		}
		set
		{
			AbstractVector = value;
			if (motionType == MotionType.Abstract)
			{
				return;
			}
			var position = local ? transform.localPosition : transform.position;
			position.x = value.x;
			if (moveY)
			{
				position.y = value.y;
			}
			if (moveZ)
			{
				position.z = value.z;
			}
			if (local)
			{
				transform.localPosition = position;
			}
			else
			{
				transform.position = position;
			}
		}
	}

	private void Update()
	{
		if (Time.time < startTime)
		{
			return;
		}
		if (!started && behaviourType == BehaviourType.To)
		{
			from = Current;
		}
		started = true;
		var t = Mathf.Min((Time.time - startTime) / time, 1f);
		Current = from + (to - from) * (functionType == FunctionType.Smooth ? t * t * (3 - 2 * t) : t);
		if (t < 1)
		{
			return;
		}
		if (loop)
		{
			startTime = Time.time;
			return;
		}
		Remove();
		if (OnEnd != null)
		{
			OnEnd();
		}
	}

	private void Remove()
	{
		enabled = false;
		Destroy(this);
	}
}
