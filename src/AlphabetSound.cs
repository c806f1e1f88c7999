using UnityEngine;

public class AlphabetSound : MonoBehaviour {

	public static AlphabetSound instance;

	public AudioClip[] AlphabetSoundList;


	// Use this for initialization
	void Start () {
		// Only the last AlphabetSound to start is reachable through instance.
		DontDestroyOnLoad (this);
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// k indexes AlphabetSoundList directly; out-of-range values throw.
	/// </summary>
	public void PlaySound(int k)
	{
		audio.clip = AlphabetSoundList [k];
		audio.Play ();
	}
}
