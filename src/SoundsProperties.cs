using UnityEngine;

/// <summary>
/// Scene-wide holder for the run's music and sounds, reached through Instance once Awake has run.
/// The scene sets every clip.
/// </summary>
public class SoundsProperties : MonoBehaviour
{
	public static SoundsProperties Instance { get; private set; }

	#region Music

	public AudioClip sceneMusicNormal;
	public AudioClip sceneMusicSurvival;

	#endregion

	#region Sounds

	public AudioClip buttonsSound;
	public AudioClip magnetSound;
	public AudioClip tigerPowerSound;
	public AudioClip bottleHugeSound;
	public AudioClip roosterSound;
	public AudioClip rebirthAudio;
	public AudioClip highscoreSound;

	#endregion

	private void Awake()
	{
		Instance = this;
	}
}
