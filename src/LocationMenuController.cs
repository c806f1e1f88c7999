using UnityEngine;

/// <summary>
/// The location menu that Play opens: a Normal run, a Survival run once the store's Survival Mode
/// is bought, and Back to the main menu. It draws through MenuScreen's event, so its buttons take
/// no tap while the dialog is open.
/// </summary>
public class LocationMenuController : MonoBehaviour
{
	public GUISkin menuSkin;

	public Rect normalButtonRect = new Rect(0, 160, 200, 50);
	public Rect survivalButtonRect = new Rect(0, 230, 200, 50);
	public Rect backButtonRect = new Rect(0, 400, 150, 45);

	#region MonoBehaviour methods

	void Start()
	{
		GetComponent<MenuScreen>().OnNonScrollViewGUI += DisplayContent;
	}

	#endregion

	#region GUI methods

	private void DisplayContent(bool handleTap)
	{
		GUI.skin = menuSkin;
		// The main menu's bands: up to 520, 521 to 1200, 2000 and above, and 1201 to 1999.
		if (Screen.height <= 520)
		{
			GUI.skin.button.fontSize = 25;
		}
		else if (Screen.height <= 1200)
		{
			GUI.skin.button.fontSize = 40;
		}
		else if (Screen.height >= 2000)
		{
			GUI.skin.button.fontSize = 45;
		}
		else
		{
			GUI.skin.button.fontSize = 45;
		}

		if (AudioController.ButtonSound(Tools.ScaleRect(normalButtonRect), "Normal") && handleTap)
		{
			StartRun(GameController.GameMode.Normal);
		}

		if (AudioController.ButtonSound(Tools.ScaleRect(survivalButtonRect), "Survival") && handleTap)
		{
			if (PlayerPrefs.GetInt(StoreMenuController.SurvivalModeButtonId + StoreMenuController.IsBoughtPlayerPrefsPostfix) != 0)
			{
				StartRun(GameController.GameMode.Survival);
			}
			else
			{
				GetComponent<MenuScreen>().ShowDialog("Survival Mode", "Survival Mode is locked. Unlock it in the store.",
				                                      MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
			}
		}

		if (AudioController.ButtonSound(Tools.ScaleRect(backButtonRect), "Back") && handleTap)
		{
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
		}
	}

	#endregion

	/// <summary>
	/// GameController reads the mode from PlayerPrefs when the run level starts.
	/// </summary>
	private static void StartRun(GameController.GameMode mode)
	{
		PlayerPrefs.SetInt("GameMode", (int)mode);
		Application.LoadLevel(1);
	}
}
