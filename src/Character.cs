using UnityEngine;

/// <summary>
/// The character's own part of the game over, on the player's object tagged "MainPlayer": once
/// stopped, PersonController no longer updates the power-up effects and texture, so they are taken
/// off here.
/// </summary>
public class Character : MonoBehaviour
{
	public void GameOver()
	{
		var person = PersonController.Instance;
		person.specialEffects.MagnetEffect.SetEnabled(false);
		person.specialEffects.ShieldEffect.SetEnabled(false);
		person.specialEffects.WineBoosterEffect.SetEnabled(false);
		person.playerTexture.mainTexture = person.normalTexture;
	}
}
