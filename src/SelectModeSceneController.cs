/*
 * Switches between the menu screens of the mode-select scene, one MenuScreen per UIType. Awake
 * publishes the static Instance and hides every menu, and Start shows the main menu unless
 * UIController.GameRunning is set. SetUiType hides the current menu, shows the requested one and
 * carries cloud positions across, so the clouds look continuous.
 */
using UnityEngine;

public class SelectModeSceneController : MonoBehaviour 
{
	#region Fields
	
	public enum UIType
	{
		/// <summary>
		/// None is 10 and maps to no menu, so showing or hiding it does nothing.
		/// </summary>
		MainMenu, OptionsMenu, StatsMenu, StoreMenu, BottlesMenu, LocationMenu, None = 10
	}

    public MenuScreen mainMenu;
    public MenuScreen optionsMenu;
    public MenuScreen statsMenu;
    public MenuScreen storeMenu;
    public MenuScreen bottlesMenu;
    public MenuScreen locationMenu;

	public static SelectModeSceneController Instance;

	#endregion

	#region Properties

	/// <summary>
	/// Starts as MainMenu, the enum's default value, which matches the menu that Start shows.
	/// </summary>
	public UIType CurrentType { get; private set; }

	#endregion
	
	#region Helper methods

    private MenuScreen GetMenu(UIType type)
    {
        switch (type)
        {
            case UIType.MainMenu:
                return mainMenu;
            case UIType.OptionsMenu:
                return optionsMenu;
            case UIType.StatsMenu:
                return statsMenu;
            case UIType.StoreMenu:
                return storeMenu;
            case UIType.BottlesMenu:
                return bottlesMenu;
            case UIType.LocationMenu:
                return locationMenu;
            default:
                return null;
        }
    }

    private void SetMenuVisibility(UIType type, bool v)
    {
        var menu = GetMenu(type);
        if (menu != null)
        {
            menu.gameObject.SetActiveRecursively(v);
        }
    }

	public void HideMenu(UIType type)
	{
        SetMenuVisibility(type, false);
	}
	
	/// <summary>
	/// Also resets the cloud clock, so the time the menu spent hidden does not jump its clouds
	/// forward.
	/// </summary>
	private void ShowMenu(UIType type)
	{
        SetMenuVisibility(type, true);
        var menu = GetMenu(type);
        if (menu != null)
        {
            menu.ResetCloudsDeltaTime();
        }
	}

	#endregion
	
	#region Public methods

	public void SetUiType(UIType type)
	{
		var prevMenu = GetMenu(CurrentType);
		var menu = GetMenu(type);

		if (prevMenu != null && menu != null)
		{
			// Copies each cloud's current position into the next menu; prevMenu needs at least as
			// many clouds as menu.
			for (int i = 0; i != menu.clouds.Count; i++)
			{
				menu.clouds[i].startingPos = prevMenu.clouds[i].pos;
				menu.clouds[i].pos = prevMenu.clouds[i].pos;
			}
		}
		
		
		HideMenu(CurrentType);
		ShowMenu(type);

		CurrentType = type;
	}

	#endregion
	
	#region MonoBehaviour methods

	void Awake()
	{
		Instance = this;
		UIController.GameRunning = false;
		
		HideMenu(UIType.MainMenu);
		HideMenu(UIType.OptionsMenu);
		HideMenu(UIType.StatsMenu);
		HideMenu(UIType.StoreMenu);
        HideMenu(UIType.BottlesMenu);
        HideMenu(UIType.LocationMenu);
	}

	void Start()
	{
		if (!UIController.GameRunning)
		{
			ShowMenu(UIType.MainMenu);
		}
	}

	void Update()
	{
    }

    #endregion
}
