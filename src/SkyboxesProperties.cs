using UnityEngine;

/// <summary>
/// Scene-wide holder for the skybox of each game mode, reached through Instance once Awake has run.
/// The scene sets normalSkybox and, when survival looks different, survivalSkybox.
/// </summary>
public class SkyboxesProperties : MonoBehaviour
{
	public static SkyboxesProperties Instance { get; private set; }

	public Material normalSkybox;
	public Material survivalSkybox;

	private void Awake()
	{
		Instance = this;
	}
}
