using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One row of a menu list. The instance that holds the list keeps the rows in Buttons; each row
/// draws itself with DisplayButton, padding units below the list's top.
/// </summary>
public class MenuListButton
{
	#region Nested Types

	[Serializable]
	public class ButtonInfo
	{
		public Rect backgroundRect;
		public Rect nameRect;
	}

	#endregion

	#region Properties

	public List<MenuListButton> Buttons { get; set; }

	public string Id { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }

	public bool IsBought { get; set; }
	public bool IsSelected { get; set; }
	public bool IsChecked { get; set; }

	public ButtonInfo Info { get; set; }
	public ButtonInfo CheckedInfo { get; set; }

	public Texture2D ButtonBackground { get; set; }
	public GUISkin MenuSkin { get; set; }
	public Font ButtonNameFont { get; set; }

	#endregion

	#region Methods

	/// <summary>
	/// Draws the background, which checks the row when tapped, and the name.
	/// </summary>
	public virtual void DisplayButton(float padding, bool handleTap)
	{
		GUI.skin = MenuSkin;
		var info = IsChecked ? CheckedInfo : Info;

		if (AudioController.ButtonSound(Tools.ScaledRect(info.backgroundRect.x, info.backgroundRect.y + padding, info.backgroundRect.width, info.backgroundRect.height), string.Empty, new GUIStyle { normal = { background = ButtonBackground } }) && handleTap)
		{
			SetChecked(this);
		}

		GUI.Label(Tools.ScaledRect(info.nameRect.x, info.nameRect.y + padding, info.nameRect.width, info.nameRect.height), Name, new GUIStyle { font = ButtonNameFont, normal = { textColor = Color.white } });
	}

	public void UncheckAll()
	{
		foreach (var button in Buttons)
		{
			button.IsChecked = false;
		}
	}

	public void UnselectAll()
	{
		foreach (var button in Buttons)
		{
			button.IsSelected = false;
		}
	}

	public void SetChecked(MenuListButton button)
	{
		button.IsChecked = true;
	}

	/// <summary>
	/// The rows with these ids, in the ids' order.
	/// </summary>
	public List<MenuListButton> GetButtonsById(List<string> ids)
	{
		return ids.Select(id => Buttons.First(button => button.Id == id)).ToList();
	}

	#endregion
}
