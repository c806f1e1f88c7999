using UnityEngine;

/// <summary>
/// The "Get footballs" menu of the store: a button for each pack of footballs, bought through
/// Google billing, and Back to the store. It draws through MenuScreen's event, so its buttons
/// take no tap while the dialog is open.
/// </summary>
public class BottlesMenuController : MonoBehaviour
{
	public GUISkin menuSkin;

	public Vector2 buttonsPos = new Vector2(0, 120);
	public Vector2 buttonsSize = new Vector2(240, 45);
	public float buttonsPaddingY = 55;
	public Rect backButtonRect = new Rect(0, 420, 150, 45);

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

		var y = 0f;
		foreach (var id in StoreMenuController.InAppPurchaseIds)
		{
			if (AudioController.ButtonSound(Tools.ScaledRect(buttonsPos.x, buttonsPos.y + y, buttonsSize.x, buttonsSize.y),
			                                string.Format("{0:N0} footballs", StoreMenuController.BottlesInPack(id))) && handleTap)
			{
				StoreMenuController.BuyBottles(id);
			}
			y += buttonsPaddingY;
		}

		if (AudioController.ButtonSound(Tools.ScaleRect(backButtonRect), "Back") && handleTap)
		{
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
		}
	}

	#endregion
}
