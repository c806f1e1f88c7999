using UnityEngine;

/// <summary>
/// Restart puts its object back in the local pose it had when the level was built. The scene puts
/// it on the PersonController object, the following camera and Person.
/// </summary>
public class ResettableObject : MonoBehaviour
{
	private Vector3 startPosition;
	private Quaternion startRotation;

	private void Awake()
	{
		startPosition = transform.localPosition;
		startRotation = transform.localRotation;
	}

	public void Restart()
	{
		transform.localPosition = startPosition;
		transform.localRotation = startRotation;
	}
}
