using UnityEngine;

/// <summary>
/// Plays the football sounds, a rising series: PlayNew the first, PlayNext the one after the last
/// played (the last again at the top). The scene gives it bottleSounds, lowest first.
/// </summary>
public class BottlesSoundsController : MonoBehaviour
{
	private static BottlesSoundsController Instance;

	public AudioClip[] bottleSounds;

	private int current;

	private void Awake()
	{
		Instance = this;
	}

	public static void PlayNew()
	{
		Instance.Play(0);
	}

	public static void PlayNext()
	{
		Instance.Play(Mathf.Min(Instance.current + 1, Instance.bottleSounds.Length - 1));
	}

	private void Play(int index)
	{
		current = index;
		AudioController.PlaySound(bottleSounds[index]);
	}
}
