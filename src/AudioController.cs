using UnityEngine;

/// <summary>
/// Plays the music and the sounds through two AudioSources of one object that lives across
/// levels. The volumes are kept in PlayerPrefs and applied every frame.
/// </summary>
public class AudioController : MonoBehaviour
{
	#region Fields

	public AudioClip ButtonsSound;

	public static float SoundVolume = 1;
	public static float MusicVolume = 1;

	private static AudioController instance;

	private AudioSource music;
	private AudioSource sounds;

	#endregion

	#region Properties

	/// <summary>
	/// Made on first use when no level has one.
	/// </summary>
	public static AudioController Instance
	{
		get
		{
			if (instance == null)
			{
				new GameObject("AudioController").AddComponent<AudioController>();
			}
			return instance;
		}
	}

	#endregion

	#region MonoBehaviour methods

	void Awake()
	{
		// The menu level loaded again brings a second controller; the one kept across levels stays.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		music = gameObject.AddComponent<AudioSource>();
		music.loop = true;
		sounds = gameObject.AddComponent<AudioSource>();
		LoadVolumes();
	}

	void Update()
	{
		music.volume = MusicVolume;
		sounds.volume = SoundVolume;
	}

	#endregion

	#region Public methods

	public static void PlayMusic(AudioClip clip)
	{
		Instance.music.clip = clip;
		Instance.music.volume = MusicVolume;
		Instance.music.Play();
	}

	public static void StopMusic()
	{
		Instance.music.Stop();
	}

	public static void PlaySound(AudioClip clip)
	{
		// A level may leave a clip unset; Unity plays nothing then.
		if (clip != null)
		{
			Instance.sounds.volume = SoundVolume;
			Instance.sounds.PlayOneShot(clip);
		}
	}

	public static void LoadVolumes()
	{
		SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1);
		MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1);
	}

	public static void SaveVolumes()
	{
		PlayerPrefs.SetFloat("SoundVolume", SoundVolume);
		PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
	}

	#endregion

	#region Buttons

	// Each draws a GUI.Button and plays ButtonsSound when it is pressed.

	public static bool ButtonSound(Rect rect, string text)
	{
		return Pressed(GUI.Button(rect, text));
	}

	public static bool ButtonSound(Rect rect, Texture image)
	{
		return Pressed(GUI.Button(rect, image));
	}

	public static bool ButtonSound(Rect rect, string text, GUIStyle style)
	{
		return Pressed(GUI.Button(rect, text, style));
	}

	private static bool Pressed(bool pressed)
	{
		if (pressed)
		{
			PlaySound(Instance.ButtonsSound);
		}
		return pressed;
	}

	#endregion
}
