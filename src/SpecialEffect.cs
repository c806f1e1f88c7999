using UnityEngine;

/// <summary>
/// An effect shown around the player while its power-up is on. The scene puts it on the effect's
/// object, under the character's "SpecialEffects".
/// </summary>
public class SpecialEffect : MonoBehaviour
{
	public void SetEnabled(bool value)
	{
		gameObject.SetActive(value);
	}
}
