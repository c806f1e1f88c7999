using System;
using UnityEngine;

/// <summary>
/// Calls OnEnd once WaitingTime seconds after it starts, then removes itself.
/// </summary>
public class Waiter : MonoBehaviour
{
	public float WaitingTime;

	public event Action OnEnd;

	private float startTime;

	private void Start()
	{
		startTime = Time.time;
	}

	private void Update()
	{
		if (Time.time - startTime < WaitingTime)
		{
			return;
		}
		Destroy(this);
		if (OnEnd != null)
		{
			OnEnd();
		}
	}
}
