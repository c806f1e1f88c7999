/*
 * Drives the in-game HUD, pause menu and death screen of a runner game, plus a progress bar and
 * sharing of the score to social networks. SetUiType switches which menu object is active and
 * records CurrentType, and OnGUI reads CurrentType to pick which immediate-mode drawing routine
 * runs each GUI event. The pause menu is not drawn from OnGUI: Awake hooks DrawPauseMenu onto the
 * paused menu's MenuScreen event instead. Update refreshes the alcohol bar every frame from the
 * player's PowerUp component or Alcohol value. The static Instance, set in Awake, is what the
 * static social-sharing callbacks rely on, so they only work after Awake has run.
 */
using System;
using UnityEngine;


public class UIController : MonoBehaviour
{

	/// <summary>
	/// Selects which menu object SetUiType activates and which drawing routine OnGUI runs; the
	/// default CurrentType is InGame because its value is 0.
	/// </summary>
	public enum UIType
	{
		InGame,
		Pause,
		DeathScreen,

		/// <summary>
		/// None has the explicit value 10, so it does not follow DeathScreen numerically; values
		/// other than the four named ones make GetMenu return null.
		/// </summary>
		None = 10
	}


    #region Variables
    
    public GUISkin inGameSkin;
    public GUISkin menuSkin;
    
    public Texture2D pauseButton;
    public Rect pauseButtonRect;

    public Texture2D goldenStaffIcon;
    public Texture2D wormholeIcon;
    public Texture2D wineBoosterIcon;
    public Texture2D tigerClawIcon;

    public Texture2D bottleIcon;

    public Rect powerUpIconRect;
    public Rect bottleIconRect;

    /// <summary>
    /// A bar made of two GUITextures, where the foreground's width tracks Progress and its left
    /// edge stays pinned to the left edge of a bar of the given width centred on position.
    /// </summary>
    [Serializable]
    public class ProgressBar
    {
        public Vector3 position;
        public float width;
        public GUITexture background;
        public GUITexture foreground;

        private float progress;

        public float Progress
        {
            set
            {
                progress = value;

                // Only the background's x scale is forced to width; its y and z scale and its
                // position are left as set in the scene.
                background.transform.localScale = new Vector3(width, background.transform.localScale.y, background.transform.localScale.z);

                foreground.transform.localPosition = new Vector3(position.x, position.y, position.z + 1);
                // Shifts the foreground left by half the missing width, so it grows from the left.
                // Example: width 10, progress 0.4 gives x = position.x + 2 - 5 = position.x - 3
                // and scale 4, so it spans position.x - 5 to position.x - 1.
                foreground.transform.localPosition = new Vector3(position.x + ((width * progress / 2) - (width / 2)), position.y, position.z + 1);
                // Progress is not clamped, so values outside 0 to 1 give a negative or oversized
                // foreground.
                foreground.transform.localScale = new Vector3(width * progress, foreground.transform.localScale.y, foreground.transform.localScale.z);
            }
            get
            {
                return progress;
            }
        }

        public void Show()
        {
            background.enabled = true;
            foreground.enabled = true;
        }

        public void Hide()
        {
            background.enabled = false;
            foreground.enabled = false;
        }
    }

    public ProgressBar alcoholBar;

    #endregion

    public Transform inGameMenu;
    public Transform pausedMenu;
    public Transform deathScreenMenu;
    public Transform NoneMenu;
    public UnityEngine.GameObject StoreMenu;

    /// <summary>
    /// Maps a UIType to the Transform assigned in the inspector for that menu.
    /// </summary>
    private Transform GetMenu(UIType type)
    {
        switch (type)
        {
            case UIType.InGame: return inGameMenu;
            case UIType.Pause: return pausedMenu;
            case UIType.DeathScreen: return deathScreenMenu;
            case UIType.None: return NoneMenu;
            default: return null;
        }
    }

    /// <summary>
    /// Uses SetActiveRecursively, so the menu's whole child hierarchy is switched along with it.
    /// </summary>
    private void SetMenuVisibility(UIType type, bool v)
    {
        var m = GetMenu(type).gameObject;
        if (m != null)
        {
            m.SetActiveRecursively(v);
        }

    }

    private void HideMenu(UIType type)
    {
        SetMenuVisibility(type, false);
    }

    private void ShowMenu(UIType type)
    {
        SetMenuVisibility(type, true);
    }

    /// <summary>
    /// Hides the previously recorded menu before showing the new one, so exactly one menu object is
    /// active after the call; CurrentType must be updated last so the next call hides the right
    /// menu.
    /// </summary>
    public void SetUiType(UIType type)
    {
        HideMenu(CurrentType);

        ShowMenu(type);

        CurrentType = type;
    }

    /// <summary>
    /// Set true in Awake; nothing in this class clears it.
    /// </summary>
    public static bool GameRunning;

    /// <summary>
    /// Registers the singleton and hides the InGame, Pause and DeathScreen menus so none is visible
    /// until SetUiType is called; the None menu is not hidden here.
    /// </summary>
    private void Awake()
    {
        GameRunning = true;

        Instance = this;

        // The pause menu is drawn through this MenuScreen event rather than from OnGUI, which is
        // why the Pause case in OnGUI draws nothing.
        pausedMenu.GetComponent<MenuScreen>().OnNonScrollViewGUI += DrawPauseMenu;

        HideMenu(UIType.InGame);
        HideMenu(UIType.Pause);
        HideMenu(UIType.DeathScreen);
    }


    public static UIController Instance;
    public UIType CurrentType { get; private set; }

    private static bool isInitialized = false;

    
    private void Start()
    {
        // Starts the bar empty before the first Update sets its real value.
        alcoholBar.Progress = 0;
    }


    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }


	void Update ()
    {
        UpdateAlcoholBar();
	}

    /// <summary>
    /// Outside survival the bar shows the remaining share of an active power-up and hides without
    /// one; in survival it shows Alcohol as a fraction of 100, and Show or Hide is not called, so
    /// the bar keeps its earlier visibility.
    /// </summary>
    private void UpdateAlcoholBar()
    {
        if (!GameController.IsSurvival)
        {
            var powerUp = PersonController.Instance.GetComponent<PowerUp>();
            if (powerUp != null)
            {
                alcoholBar.Show();
                // Inverts the power-up's Progress so the bar drains as the power-up runs out; for
                // example powerUp.Progress 0.25 gives a bar at 0.75.
                alcoholBar.Progress = 1 - powerUp.Progress;
            }
            else
            {
                alcoholBar.Hide();
            }
        }
        else
        {
            // Alcohol 60 gives a bar at 0.6; values above 100 give a foreground wider than the
            // background.
            alcoholBar.Progress = PersonController.Instance.Alcohol / 100f;
        }
    }

    #region GUI stuff

    void OnGUI()
    {

		// A depth of 1 places this GUI behind any OnGUI drawn with depth 0, since lower depth
		// values are drawn on top.
		GUI.depth = 1;

        // Runs once per GUI event, so each drawing routine below is called several times a frame
        // and must not keep state between calls.
        switch (CurrentType)
        {
            case UIType.InGame:
            DrawInGameMenu();
            break;

            case UIType.Pause:
            break;

			case UIType.DeathScreen:
			DrawDeathScreenMenu();
			break;

        }


    }

    public Rect pauseMenuRightTextRect;
    public Rect pauseMenuLeftTextRect;
    public float pauseMenuTextPadding;

    public Rect deathScreenTextRect;
    public Font deathScreenTextFont;
    public Font Rightfont;
    public Rect deathScreenScoreRect;
    public Font deathScreenScoreFont;
    public Rect deathScreenRightTextRect;
    public Rect deathScreenLeftTextRect;
    public float deathScreenTextPadding;

    public float buttonsPaddingY;
    public Vector2 buttonsSize;

    public Vector2 pauseButtonsPos;

    /// <summary>
    /// handleTap comes from MenuScreen; buttons are still drawn when it is false, but their actions
    /// only run when it is true.
    /// </summary>
    private void DrawPauseMenu(bool handleTap)
    {
        GUI.skin = menuSkin;

        // Font sizes are written into the shared skin's button and label styles, so they stay on
        // menuSkin for any later drawing. Heights up to 1200 and from 1201 to 1999 get 35; 2000 or
        // more gets 70.
        if (Screen.height <= 520)
        {
            GUI.skin.button.fontSize = 35;
            GUI.skin.label.fontSize = 35;

        }
        else if (Screen.height <= 1200)
        {
            GUI.skin.button.fontSize = 35;
            GUI.skin.label.fontSize = 35;

        }
        else if (Screen.height >= 2000)
        {
            GUI.skin.button.fontSize = 70;
            GUI.skin.label.fontSize = 70;
        }
        else
        {
            GUI.skin.button.fontSize = 35;
            GUI.skin.label.fontSize = 35;

        }

        // Copies the skin's button style so the pressed text colour, dark red when taps are
        // handled and black otherwise, does not change menuSkin itself.
        GUIStyle buttonStyle = new GUIStyle(GUI.skin.button)
        {
            active =
            {
                textColor = handleTap ? new Color(0.2f, 0, 0) : Color.black
            }
        };

        // Each button sits buttonsPaddingY below the previous one, all starting at
        // pauseButtonsPos.
        float paddingY = 0f;

        if (AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + paddingY, buttonsSize.x, buttonsSize.y), "Resume", buttonStyle))
        {
            if (handleTap)
            {
                GameController.Resume();
            }
        }

        paddingY += buttonsPaddingY;
        if (AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + paddingY, buttonsSize.x, buttonsSize.y), "New Game", buttonStyle))
        {
            if (handleTap)
            {
                // Asks for confirmation before resetting; only the yes action calls Reset(1), and
                // the remaining arguments are passed as null.
                pausedMenu.GetComponent<MenuScreen>().ShowDialog("Wise Decision?", "Are you sure you want to start a new game?\nYour progress would be lost.",
                                                                 MenuScreen.DialogInfo.DialogButtonsType.YesNo,
                                                                 () => { GameController.Instance.Reset(1); },
                                                                 null, null
                    );
            }

        }

        paddingY += buttonsPaddingY;
        if (AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + paddingY, buttonsSize.x, buttonsSize.y), "Main Menu", buttonStyle))
        {
            if (handleTap)
            {
                // Same confirmation flow as New Game, but the yes action calls Reset(0).
                pausedMenu.GetComponent<MenuScreen>().ShowDialog("Wise Decision?", "Are you sure you want to return to menu?\nYour progress would be lost.",
                                                                 MenuScreen.DialogInfo.DialogButtonsType.YesNo,
                                                                 () => { GameController.Instance.Reset(0); },
                                                                 null, null
                    );
            }

        }


        // Row captions are right-aligned and values left-aligned, so the two columns meet at the
        // boundary between pauseMenuLeftTextRect and pauseMenuRightTextRect.
        GUIStyle leftText = new GUIStyle()
        {
            font = menuSkin.font,
            alignment = TextAnchor.UpperRight,
            normal =
		    {
			    textColor = new Color(1f, 1f, 1f)
		    }
        };

        // The value font is loaded from Resources by name on every call; if it is missing the cast
        // yields null.
        GUIStyle rightText = new GUIStyle()
        {
            font = Resources.Load("Mido-score") as Font,
            alignment = TextAnchor.UpperLeft,
            normal =
		    {
			    textColor = Color.black
		    }
        };

        if (Screen.height <= 520)
        {
            rightText.fontSize = 40;
            leftText.fontSize = 40;
        }
        else if (Screen.height <= 1200)
        {
            rightText.fontSize = 40;
            leftText.fontSize = 40;
        }
        else if (Screen.height >= 2000)
        {
            rightText.fontSize = 70;
            leftText.fontSize = 70;
        }
        else
        {
            rightText.fontSize = 40;
            leftText.fontSize = 40;
        }

        // Each stat row is pauseMenuTextPadding below the previous one, with caption and value
        // sharing the same offset.
        paddingY = 0f;
        GUI.Label(Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + paddingY, pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height), string.Format("{0}", "Score:"), leftText);
        // The N0 format adds group separators and no decimals, so a score of 12345 shows as 12,345
        // under an English culture.
        GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + paddingY, pauseMenuRightTextRect.width, pauseMenuRightTextRect.height), string.Format("{0:N0}", StatsController.Instance.Score), rightText);

        paddingY += pauseMenuTextPadding;
        GUI.Label(Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + paddingY, pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height), string.Format("{0}", "Distance:"), leftText);
        GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + paddingY, pauseMenuRightTextRect.width, pauseMenuRightTextRect.height), string.Format("{0} m", StatsController.Instance.Distance), rightText);

        paddingY += pauseMenuTextPadding;
        GUI.Label(Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + paddingY, pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height), string.Format("{0}", "Footballs:"), leftText);
        GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + paddingY, pauseMenuRightTextRect.width, pauseMenuRightTextRect.height), string.Format("{0}", StatsController.Instance.BottlesCount), rightText);

        paddingY += pauseMenuTextPadding;
        GUI.Label(Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + paddingY, pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height), string.Format("{0}", "Multiplier:"), leftText);
        GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + paddingY, pauseMenuRightTextRect.width, pauseMenuRightTextRect.height), string.Format("{0} x", StatsController.Instance.Multiplier), rightText);
    }


    /// <summary>
    /// Draws the pause button plus one status icon: the active power-up's icon outside survival, or
    /// the bottle icon in survival.
    /// </summary>
    private void DrawInGameMenu()
    {
        GUI.skin = inGameSkin;
        if (Screen.height <= 520)
        {
            GUI.skin.button.fontSize = 35;
            GUI.skin.label.fontSize = 35;

        }
        else if (Screen.height <= 1200)
        {
            GUI.skin.button.fontSize = 35;
            GUI.skin.label.fontSize = 35;

        }
        else if (Screen.height >= 2000)
        {
            GUI.skin.button.fontSize = 70;
            GUI.skin.label.fontSize = 70;
        }
        else
        {
            GUI.skin.button.fontSize = 35;
            GUI.skin.label.fontSize = 35;

        }

        if (AudioController.ButtonSound(Tools.ScaleRect(pauseButtonRect), pauseButton))
        {
            // The pause button acts without the handleTap check that the pause menu uses.
            GameController.Pause();
        }

        if (!GameController.IsSurvival)
        {

            var powerUp = PersonController.Instance.GetComponent<PowerUp>();
            if (powerUp != null)
            {
                // The icons are drawn through ButtonSound but the result is ignored, so tapping
                // one does nothing beyond what ButtonSound itself does; an unlisted power-up type
                // draws no icon.
                switch (powerUp.powerUpType)
                {
                    case PowerUp.PowerUpType.GoldenStaff:
                        AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), goldenStaffIcon);
                        break;
                    case PowerUp.PowerUpType.WormHole:
                        AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), wormholeIcon);
                        break;
                    case PowerUp.PowerUpType.WineBooster:
                        AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), wineBoosterIcon);
                        break;
                    case PowerUp.PowerUpType.TigerClaw:
                        AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), tigerClawIcon);
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            AudioController.ButtonSound(Tools.ScaledRect(bottleIconRect.x, bottleIconRect.y, bottleIconRect.width, bottleIconRect.height), bottleIcon);
        }
    }


    #endregion
	
    #region Death Screen

		/// <summary>
		/// Reuses the pause menu's button position and spacing, but these buttons act at once with
		/// no confirmation dialog.
		/// </summary>
		private void DrawDeathScreenMenu()
		{
			GUI.skin = menuSkin;
			
			if (Screen.height <= 520)
			{
				GUI.skin.button.fontSize = 30;
				GUI.skin.label.fontSize = 30;
				
			}
			else if (Screen.height <= 1200)
			{
				GUI.skin.button.fontSize = 35;
				GUI.skin.label.fontSize = 35;
				
			}
			else if (Screen.height >= 2000)
			{
				GUI.skin.button.fontSize = 70;
				GUI.skin.label.fontSize = 70;
			}
			else
			{
				GUI.skin.button.fontSize = 35;
				GUI.skin.label.fontSize = 35;
				
			}
			
			// Starts 15 units lower than the pause menu buttons, so the death screen buttons sit
			// slightly below where the pause buttons would be.
			float paddingY = 15f;
			
			GUI.backgroundColor = Color.white;
			if (AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + paddingY, buttonsSize.x, buttonsSize.y), "Play again"))
			{
				GameController.Instance.Reset(1);
			}
			
			paddingY += buttonsPaddingY;
			
			GUI.backgroundColor = Color.white;
			if (AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + paddingY, buttonsSize.x, buttonsSize.y), "Main Menu"))
			{
				GameController.Instance.Reset(0);
				Debug.Log("main menu button is pressed");
			}
			
			GUIStyle deathLabel = new GUIStyle();
			
			if (Screen.height <= 520)
			{
				deathLabel.fontSize = 40;
			}
			else if (Screen.height <= 1200)
			{
				deathLabel.fontSize = 40;
			}
			else if (Screen.height >= 2000)
			{
				deathLabel.fontSize = 70;
			}
			else
			{
				deathLabel.fontSize = 40;
			}
			
			deathLabel.font = deathScreenTextFont;
			
			deathLabel.alignment = TextAnchor.MiddleCenter;
			deathLabel.normal.textColor = Color.black;
			
			
			GUI.Label(Tools.ScaleRect(deathScreenTextRect), "You can do much better!", deathLabel);
			
			GUIStyle scoreLabel = new GUIStyle();
			scoreLabel.font = deathScreenScoreFont;
			
			// The score gets the largest text at heights 521 to 1200 (80); for example a
			// 1080-pixel screen uses 80, while 2000 or more uses 70.
			if (Screen.height <= 520)
			{
				scoreLabel.fontSize = 50;
			}
			else if (Screen.height <= 1200)
			{
				scoreLabel.fontSize = 80;
			}
			else if (Screen.height >= 2000)
			{
				scoreLabel.fontSize = 70;
			}
			else
			{
				scoreLabel.fontSize = 50;
			}
			
			scoreLabel.alignment = TextAnchor.MiddleCenter;
			scoreLabel.normal.textColor = Color.black;
			
			GUI.Label(Tools.ScaleRect(deathScreenScoreRect), string.Format("{0:N0}", StatsController.Instance.Score), scoreLabel);
			
			GUIStyle leftText = new GUIStyle();
			leftText.font = menuSkin.font;
			
			if (Screen.height <= 520)
			{
				leftText.fontSize = 30;
			}
			else if (Screen.height <= 1200)
			{
				leftText.fontSize = 40;
			}
			else if (Screen.height >= 2000)
			{
				leftText.fontSize = 70;
			}
			else
			{
				leftText.fontSize = 40;
			}
			
			leftText.alignment = TextAnchor.UpperRight;
			leftText.normal.textColor = Color.white;
			
			GUIStyle rightText = new GUIStyle();
			rightText.font = Rightfont;
			if (Screen.height <= 520)
			{
				rightText.fontSize = 30;
			}
			else if (Screen.height <= 1200)
			{
				rightText.fontSize = 40;
			}
			else if (Screen.height >= 2000)
			{
				rightText.fontSize = 70;
			}
			else
			{
				rightText.fontSize = 40;
			}
			
			rightText.alignment = TextAnchor.UpperLeft;
			rightText.normal.textColor = Color.black;
			
			// Resets the offset so the stat rows start at the rect positions; this screen lists
			// Distance, Footballs and Multiplier, since the score already has its own large label.
			paddingY = 0f;
			
			GUI.Label(Tools.ScaledRect(deathScreenLeftTextRect.x, deathScreenLeftTextRect.y + paddingY, deathScreenLeftTextRect.width, deathScreenLeftTextRect.height), string.Format("{0}", "Distance:"), leftText);
			GUI.Label(Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + paddingY, deathScreenRightTextRect.width, deathScreenRightTextRect.height), string.Format("{0} m", StatsController.Instance.Distance), rightText);
			
			paddingY += deathScreenTextPadding;
			GUI.Label(Tools.ScaledRect(deathScreenLeftTextRect.x, deathScreenLeftTextRect.y + paddingY, deathScreenLeftTextRect.width, deathScreenLeftTextRect.height), string.Format("{0}", "Footballs:"), leftText);
			GUI.Label(Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + paddingY, deathScreenRightTextRect.width, deathScreenRightTextRect.height), string.Format("{0}", StatsController.Instance.BottlesCount), rightText);
			
			paddingY += deathScreenTextPadding;
			GUI.Label(Tools.ScaledRect(deathScreenLeftTextRect.x, deathScreenLeftTextRect.y + paddingY, deathScreenLeftTextRect.width, deathScreenLeftTextRect.height), string.Format("{0}", "Multiplier:"), leftText);
			GUI.Label(Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + paddingY, deathScreenRightTextRect.width, deathScreenRightTextRect.height), string.Format("{0} x", StatsController.Instance.Multiplier), rightText);
			
			// Switches back to inGameSkin and reapplies its font sizes before drawing the social
			// buttons, so those buttons and any later drawing use the in-game skin rather than
			// menuSkin.
			GUI.skin = inGameSkin;
			if (Screen.height <= 520)
			{
				GUI.skin.button.fontSize = 35;
				GUI.skin.label.fontSize = 35;
				
			}
			else if (Screen.height <= 1200)
			{
				GUI.skin.button.fontSize = 35;
				GUI.skin.label.fontSize = 35;
				
			}
			else if (Screen.height >= 2000)
			{
				GUI.skin.button.fontSize = 70;
				GUI.skin.label.fontSize = 70;
			}
			else
			{
				GUI.skin.button.fontSize = 35;
				GUI.skin.label.fontSize = 35;
				
			}
		DrawSocialButtons();
	}
	
	#endregion

		
    #region Social Button


		public Rect deathScreenTwitterRect;
		public Rect deathScreenFacebookRect;
		
		public Texture2D deathScreenTwitterButton;
		public Texture2D deathScreenFacebookButton;
	
		/// <summary>
		/// Each button runs a login first, and the post happens in the login callback.
		/// </summary>
		void DrawSocialButtons()
		{
			if (AudioController.ButtonSound(Tools.ScaleRect(deathScreenTwitterRect), deathScreenTwitterButton))
			{
				TwitterShareOnClicked();
			}
			
			
			if (AudioController.ButtonSound(Tools.ScaleRect(deathScreenFacebookRect), deathScreenFacebookButton))
			{
				FacebookShareOnClicked();
			}
			
		}
		
		void FacebookShareOnClicked()
		{
			Facebook.Login(OnFacebookLogin);
		}
		
		/// <summary>
		/// Static callback, so it reaches this object only through Instance.
		/// </summary>
		static private void OnFacebookLogin()
		{
			FacebookShowPostMessageDialog();
		}
		
		public static void FacebookShowPostMessageDialog()
		{
			// ShareMessage is read here, so the post carries the score at the moment login
			// completes, not at the moment the button was tapped.
			Facebook.PostMessage(ShareMessage, Instance.OnFacebookMessageSent);
		}

		private void OnFacebookMessageSent(string url)
		{
			// Receives the url that Facebook.PostMessage passes to its callback and only logs it.
			Debug.Log("Facebook message sent: " + url);
		}

		void TwitterShareOnClicked()
		{
			Twitter.Login(OnTwitterLogin);
		}
		
		/// <summary>
		/// Mirrors the Facebook path: the login callback goes on to compose and post the tweet.
		/// </summary>
		static private void OnTwitterLogin()
		{
			TwitterComposeTweet();
		}
		public static void TwitterComposeTweet()
		{
			// As with Facebook, this depends on Instance having been set in Awake.
			Twitter.PostTweet(ShareMessage, Instance.OnTwitterMessageSent);
		}
		
		public void OnTwitterMessageSent()
		{
			Debug.Log("Tweet sent");
		}

		/// <summary>
		/// Rebuilt on each read from StatsController's current score, formatted with group
		/// separators like the on-screen labels.
		/// </summary>
		private static string ShareMessage
		{
			get { return string.Format("I scored {0:N0} points in my last run!", StatsController.Instance.Score); }
		}
			
#endregion

}
