using UnityEngine;

/// <summary>
/// Scene-wide holder for the run's speeds, jump and duck, the mascot ride's height shift and the
/// start poses of the following camera and the person, reached through Instance once Awake has
/// run. The scene sets every field; CameraTransform and PersonTransform are empty objects standing
/// where the two start.
/// </summary>
public class SpeedProperties : MonoBehaviour
{
	public static SpeedProperties Instance { get; private set; }

	#region Forward

	public float forwardMinMovingSpeed;
	public float forwardMaxMovingSpeed;
	public float speedIncreasingTime;

	#endregion

	#region Jump and duck

	public float movingUpTime;
	public float movingDownTime;
	public float movingUpAltitude;
	public float movingDownAltitude;
	public float movingUpXRotation;
	public float movingDownXRotation;

	#endregion

	#region Mascot ride

	public float cameraDeltaY;

	#endregion

	#region Start poses

	public Transform CameraTransform;
	public Transform PersonTransform;

	#endregion

	private void Awake()
	{
		Instance = this;
	}
}
