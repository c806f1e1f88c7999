using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Smooths a value: GetSmoothFloat is the mean of the last rate values added.
/// </summary>
public class SmoothUnit
{
	public enum SmoothUnitType
	{
		Float
	}

	private readonly int rate;
	private readonly Queue<float> values = new Queue<float>();

	public SmoothUnit(SmoothUnitType type, int rate)
	{
		this.rate = rate;
	}

	public void Add(float value)
	{
		values.Enqueue(value);
		while (values.Count > rate)
		{
			values.Dequeue();
		}
	}

	public float GetSmoothFloat()
	{
		return values.Count == 0 ? 0f : values.Average();
	}
}
