using UnityEngine;

/// <summary>
/// Scene-wide holder for the character prefabs and the crash fall, reached through Instance once
/// Awake has run. The scene sets the four jersey prefabs, the four rooster prefabs (one a jersey,
/// the mascot ride's model) and the sideways shift range of the fall.
/// </summary>
public class CharactersProperties : MonoBehaviour
{
	public static CharactersProperties Instance { get; private set; }

	#region Characters

	public GameObject TheFatDragonAnimation;
	public GameObject HoverBoardAnimation;
	public GameObject StolenCapeAnimation;
	public GameObject UFOFromPlutoAnimation;
	public GameObject RoosterAnimation;
	public GameObject RoosterAnimation1;
	public GameObject RoosterAnimation2;
	public GameObject RoosterAnimation3;

	#endregion

	#region Fall

	public float MinFallShifted;
	public float MaxFallShifted;

	#endregion

	private void Awake()
	{
		Instance = this;
	}
}
