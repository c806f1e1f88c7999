/*
 * Runs the in-game store screen. OnGUI draws the football balance, a banner and the navigation
 * buttons, and a scroll-view callback that MenuScreen invokes lists nine store items in three
 * series. Start must run first: it builds the item buttons from PlayerPrefs and wires their buy
 * and select events back to this controller. A buy tap is dispatched by item type and charged in
 * footballs through StatsController. On success it writes the level, price or bought state to
 * PlayerPrefs, under keys made from the item id plus a fixed suffix. Real-money packs go through
 * GoogleIAB, and a successful purchase credits the number of footballs parsed from the product id.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// The static popupOn is set to true whenever the not-enough-footballs dialog is shown, and while
/// it is true OnGUI does not act on the Back button.
/// </summary>
public class StoreMenuController : MonoBehaviour
{
    #region Constants

    #region String Resources
    /// <summary>
    /// Item ids double as PlayerPrefs key stems: a key is the id followed by "Level",
    /// "BottlesCount" or "IsBought", so "Glove" gives "GloveLevel". InitButtons spells several such
    /// keys out as literals, so a changed id must be matched there too.
    /// </summary>
    public const string GoldenStaffButtonId = "Glove";
    public const string WormHoleButtonId = "WormHole";
    /// <summary>
    /// This id contains a space, so its keys contain it as well, for example "Energy
    /// DrinkIsBought", which is the spelling InitButtons reads.
    /// </summary>
    public const string WineBoosterButtonId = "Energy Drink";
    public const string TigerClawButtonId = "TigerClaw";
    public const string TheFatDragonButtonId = "TheFatDragon";
    public const string HoverBoardButtonId = "HoverBoard";
    public const string StolenCapeButtonId = "StolenCape";
    public const string UFOFromPlutoButtonId = "UFOFromPluto";
    public const string SurvivalModeButtonId = "SurvivalMode";

    /// <summary>
    /// Despite the Prefix names, these are appended after the item id: a power-up at level 2 stores
    /// 2 under id + "Level".
    /// </summary>
    public const string LevelPlayerPrefsPrefix = "Level";
    public const string BottlesCountPlayerPrefsPrefix = "BottlesCount";
    public const string IsBoughtPlayerPrefsPostfix = "IsBought";

    /// <summary>
    /// Holds the selected vehicle as the integer value of PersonController.PlayerVehicle.
    /// InitButtons compares it with 0 to 3 to decide which jersey starts selected, and a missing
    /// key reads as 0.
    /// </summary>
    public const string PlayerVehicleKey = "PlayerVehicle";
    #endregion

    private const int UpgradeEverythingBottlesQuantity = 7500;

    /// <summary>
    /// Each product id ends in a dot followed by the football count it credits. BottlesInPack reads
    /// that trailing number, so a new pack id must keep this form or int.Parse throws.
    /// </summary>
    private static string UpgradeEverythingInAppPurchaseId = "com.waterfootball.7500";
    private static string UpgradeEverythingInAppPurchaseId1 = "com.waterfootball.20000";
    private static string UpgradeEverythingInAppPurchaseId2 = "com.waterfootball.45000";
    private static string UpgradeEverythingInAppPurchaseId3 = "com.waterfootball.120000";
    private static string UpgradeEverythingInAppPurchaseId4 = "com.waterfootball.350000";

    /// <summary>
    /// Public list of the five pack ids from smallest to largest; the banner in OnGUI buys the
    /// first.
    /// </summary>
    public static string[] InAppPurchaseIds = new string[] {UpgradeEverythingInAppPurchaseId, UpgradeEverythingInAppPurchaseId1, UpgradeEverythingInAppPurchaseId2, UpgradeEverythingInAppPurchaseId3, UpgradeEverythingInAppPurchaseId4 };

    #region Settings

    /// <summary>
    /// Power-ups start at level 0 and are marked bought when an upgrade reaches this level, so five
    /// upgrades are possible.
    /// </summary>
    public const int MaxPowerUpLevel = 5;
    /// <summary>
    /// Indexed by the current level to give the cost of the next upgrade: level 0 costs 1000, level
    /// 1 costs 3000, and level 4 costs 15000. A full upgrade costs 37000 footballs in total. Index
    /// 5 is never read, because the item is marked bought on reaching level 5.
    /// </summary>
    private static readonly int[] PowerUpUpgradePrices = new[] { 1000, 3000, 8000, 10000, 15000 };
    /// <summary>
    /// Set to true when the store starts, and to false when it leaves for the death screen or shows
    /// the shortage dialog. Being static, it outlives this component.
    /// </summary>
    public static bool GameScrollArrow = false;
    /// <summary>
    /// Set to true when the shortage dialog opens; while it is true, OnGUI does not act on Back.
    /// </summary>
    public static bool popupOn = false;

    #endregion

    #endregion

    #region Nested Types

    /// <summary>
    /// Chooses what a buy tap does in OnBuyButtonClicked. A PowerUp is upgraded one level at a
    /// time, a Vehicle is bought and made active, and a Location is only marked bought.
    /// </summary>
    public enum StoreMenuButtonType
    {
        PowerUp,
        Vehicle,
        Location
    }

    /// <summary>
    /// Serializable so its rects can be set in the Inspector. DisplayButton casts the inherited
    /// Info or CheckedInfo to this type, picking by checked state. Each rect is shifted down by the
    /// row's padding before Tools.ScaledRect scales it.
    /// </summary>
    [Serializable]
    public class StoreButtonInfo : MenuListButton.ButtonInfo
    {
        public Rect iconRect;
        public Rect iconPadding;
        public Rect iconBackgroundRect;

        public Rect bottlesRect;

        public Rect descriptionRect;

        public Rect bottleIconRect;

        public Rect levelIconRect;
        /// <summary>
        /// Horizontal step between successive level pips: pip i is drawn at levelIconRect.x + i *
        /// levelIconPaddingX.
        /// </summary>
        public float levelIconPaddingX;

        public Rect buyButtonRect;
    }

    #endregion

    #region Fields

    #region GUI

    public GUISkin menuSkin;
    public GUISkin inGameSkin;
    public GUISkin optionsSkin;

    public Font bottlesFont;
    public Font buttonNameFont;
    public Font descriptionFont;

    public Rect bottlesRect;
    public Rect bottlesIconRect;
    public Rect getBottlesButtonRect;
    public Rect backButtonRect;
    public Rect bannerRect;

    public Rect labelsRect;
    /// <summary>
    /// buttonsInfo is the layout for unchecked rows and buttonsCheckedInfo the layout for the
    /// checked row; Start hands both to every button.
    /// </summary>
    public StoreButtonInfo buttonsInfo;
    public StoreButtonInfo buttonsCheckedInfo;
    /// <summary>
    /// Spacing fed into each series. The two label paddings go around a series title, and
    /// buttonsPadding goes into the height slot of the Rect passed as the series' buttonsPadding.
    /// </summary>
    public float labelsTopPadding;
    public float labelsBottomPadding;
    public float buttonsPadding;

    /// <summary>
    /// These textures and fonts are copied onto each StoreButton in Start, so reassigning a field
    /// afterwards does not reach buttons that already exist.
    /// </summary>
    public Texture2D buttonBackground;
    public Texture2D iconBackground;
    public Texture2D bottleIcon;
    public Texture2D levelIconOn;
    public Texture2D levelIconOff;
    public Texture2D bannerTexture ;
    /// <summary>
    /// Style of the banner button in OnGUI, which is drawn with no text.
    /// </summary>
    public GUIStyle customGUIStyle ;
    #endregion

    #endregion

    #region Methods

    #region Static Methods

    /// <summary>
    /// Reports whether a vehicle may be used. HoverBoard, StolenCape and UFOFromPluto are read from
    /// their "&lt;id&gt;IsBought" key, where any nonzero value counts and a missing key reads 0.
    /// Every other vehicle returns true.
    /// </summary>
    public static bool IsVehicleBought(PersonController.PlayerVehicle vehicle)
    {
        var vehicleKey = default(string);
        switch (vehicle)
        {
            case PersonController.PlayerVehicle.HoverBoard:
                vehicleKey = HoverBoardButtonId;
                break;

            case PersonController.PlayerVehicle.StolenCape:
                vehicleKey = StolenCapeButtonId;
                break;

            case PersonController.PlayerVehicle.UFOFromPluto:
                vehicleKey = UFOFromPlutoButtonId;
                break;

            // Any other enum value, including TheFatDragon and None, needs no purchase.
            default: return true;
        }

        return PlayerPrefs.GetInt(vehicleKey + IsBoughtPlayerPrefsPostfix) != 0;
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// Rebuilds the item list each time the component starts, so button state is reloaded from
    /// PlayerPrefs and the new buttons get this controller's handlers. The previous Instance and
    /// its subscriptions are replaced.
    /// </summary>
    void Start()
    {
        //enable scroll arrows
        GameScrollArrow = true;

        // MenuScreen calls DisplayContent inside its scroll view, passing whether taps should be
        // handled.
        GetComponent<MenuScreen>().OnScrollViewGUI += DisplayContent;

        // Must run before the loop, which walks the freshly built StoreButton.Instance.Buttons.
        StoreButton.InitButtons();

        foreach (StoreButton button in StoreButton.Instance.Buttons)
        {
            button.ButtonBackground = buttonBackground;

            button.MenuSkin = menuSkin;
            button.Info = buttonsInfo;
            button.CheckedInfo = buttonsCheckedInfo;
            button.OptionsSkin = optionsSkin;
            button.InGameSkin = inGameSkin;
            button.ButtonNameFont = buttonNameFont;
            button.DescriptionFont = descriptionFont;

            button.IconBackground = iconBackground;
            button.BottleIcon = bottleIcon;
            button.LevelIconOn = levelIconOn;
            button.LevelIconOff = levelIconOff;

            // Each button is newly built, so each handler is attached once per button;
            // DisplayButton raises these events.
            button.OnBuyButtonClicked += OnBuyButtonClicked;
            button.OnStoreItemSelected += OnStoreItemSelected;
        }

    }
    void Update() {

    }
    /// <summary>
    /// Draws the fixed header on every GUI event; the item list is drawn separately through
    /// DisplayContent.
    /// </summary>
    void OnGUI()
    {
        GUI.depth = 0;
        // A textless ButtonSound over the banner area is the click target. It buys the smallest
        // pack, which credits 7500 footballs on success.
        if (AudioController.ButtonSound(Tools.ScaleRect(bannerRect), string.Empty, customGUIStyle))
        {
            // Banner click
            BuyBottles(UpgradeEverythingInAppPurchaseId);
        }
        GUI.skin = menuSkin;

        // A new style is built on every OnGUI call, because Unity calls OnGUI for both layout and
        // repaint events.
        var style = new GUIStyle
        {
            font = bottlesFont,
            fontSize = 50,
            alignment = TextAnchor.MiddleLeft,
            normal =
            {
                textColor = new Color(1f, 1f, 1f)
            }
        };

        // N0 shows the balance with group separators and no decimals, following the current
        // culture; 12500 shows as "12,500" in English cultures.
        GUI.Label(Tools.ScaleRect(bottlesRect), string.Format("{0:N0}", StatsController.Instance.TotalBottles), style);

        var iconStyle = new GUIStyle
        {
            normal =
            {
                background = bottleIcon
            }
        };

        // Drawn as a button only to show the bottle icon; its result is ignored.
        AudioController.ButtonSound(Tools.ScaleRect(bottlesIconRect), string.Empty, iconStyle);

        if (AudioController.ButtonSound(Tools.ScaleRect(getBottlesButtonRect), "Get footballs"))
        {
            // Switches to the football shop screen.
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.BottlesMenu);
        }
        if (popupOn == false && AudioController.ButtonSound(Tools.ScaleRect(backButtonRect, true), "Back") && popupOn==false)
        {
            Debug.LogError("popup on = " + popupOn);
            // Clears the checked state so that no row is left in its checked layout.
            StoreButton.Instance.UncheckAll();
            // While UIController reports the game running, Back hides the store and shows the
            // death screen; otherwise it returns to the main menu.
            if (UIController.GameRunning)
            {
                GameScrollArrow = false;
                SelectModeSceneController.Instance.HideMenu(SelectModeSceneController.UIType.StoreMenu);
                UIController.Instance.SetUiType(UIController.UIType.DeathScreen);
            }
            else
            {
                SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
                // Characterselection.instance may be absent, so the select button is re-enabled
                // only when it exists.
                if (Characterselection.instance)
                {
                    Characterselection.instance.selectbutton.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Lays out the three series one below another. Each DisplayButtonsSeries call returns a height
    /// that is added to listPosition, and the next group starts that far down after
    /// Tools.ScaleScalar. For example, if the first series returns 600, the second group starts at
    /// ScaleScalar(600). GUI.BeginGroup gives each series its own origin, which lets all three
    /// share the same seriesInfo.
    /// </summary>
    private void DisplayContent(bool handleTap)
    {
        var listPosition = 0f;

        // listPosition is still 0 here, so the first group begins at the top of the scroll view.
        GUI.BeginGroup(new Rect(0f, Tools.ScaleScalar(listPosition), Screen.width, Screen.height));

        // Shared by all three series; only the title and the buttons differ.
        var seriesInfo = new MenuScreen.ButtonsSeriesInfo
        {
            buttonsPadding = new Rect(0f, 0f, 0f, buttonsPadding),
            labelBottomPadding = labelsBottomPadding,
            labelTopPadding = labelsTopPadding,
            labelRect = labelsRect
        };

        // Power UPS

        listPosition += GetComponent<MenuScreen>().DisplayButtonsSeries("Powerups",
            StoreButton.Instance.GetButtonsById(
                new List<string>
                {
                                                 GoldenStaffButtonId,
                                                 WormHoleButtonId,
                                                 WineBoosterButtonId,
                                                 TigerClawButtonId
                                             }), seriesInfo, handleTap);

        // Each group is closed before the next opens; nested groups would add their offsets
        // together.
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0f, Tools.ScaleScalar(listPosition), Screen.width, Screen.height));

        // VEHICLES

        listPosition += GetComponent<MenuScreen>().DisplayButtonsSeries("Lives", StoreButton.Instance.GetButtonsById(
                                                new List<string>
                                                {
                                                    TheFatDragonButtonId, HoverBoardButtonId, StolenCapeButtonId, UFOFromPlutoButtonId
                                                }), seriesInfo, handleTap);

        GUI.EndGroup();
        // The last series holds only the Survival Mode item.
        GUI.BeginGroup(new Rect(0f, Tools.ScaleScalar(listPosition), Screen.width, Screen.height));

        // LOCATIONS 

        listPosition += GetComponent<MenuScreen>().DisplayButtonsSeries("Unlock Levels", StoreButton.Instance.GetButtonsById(
                                                new List<string>
                                                {
                                                                                 SurvivalModeButtonId
                                                                             }), seriesInfo, handleTap);
        GUI.EndGroup();
    }

    /// <summary>
    /// Bought items are ignored, which also stops a fully upgraded power-up from being charged
    /// again. The item type then picks the purchase path, and each path charges the footballs
    /// itself.
    /// </summary>
    private void OnBuyButtonClicked(StoreButton button)
    {
        if (button.IsBought) return;

        switch (button.ButtonType)
        {
            case StoreMenuButtonType.PowerUp:
                OnUpgradePowerUpButtonClicked(button);
                var comments = new Dictionary<string, string>();
                comments.Add("Power up", button.Name);
                comments.Add(LevelPlayerPrefsPrefix, button.Level.ToString());
                break;

            case StoreMenuButtonType.Vehicle:
                OnBuyVehicleButtonClicked(button);

                var comments1 = new Dictionary<string, string>();
                comments1.Add("Vehicle", button.Name);
                break;

            case StoreMenuButtonType.Location:
                OnBuyLocationButtonClicked(button);

                var comments2 = new Dictionary<string, string>();
                comments2.Add("Location", button.Name);
                break;
        }
    }

    /// <summary>
    /// Upgrades one level when the player can pay the current BottlesCount. At level 2 the price is
    /// 8000. On success the level becomes 3, "&lt;id&gt;Level" is saved as 3, and the power-up
    /// duration is set for level 3. The next price, PowerUpUpgradePrices[3] = 10000, is then saved
    /// under "&lt;id&gt;BottlesCount".
    /// </summary>
    private void OnUpgradePowerUpButtonClicked(StoreButton button)
    {
        // Together with the level check after the increment, this keeps the price index below
        // within 1 to 4.
        if (button.Level < MaxPowerUpLevel)
        {
            Debug.Log("Distract gems:" + button.BottlesCount);
            // A true result is treated as a completed payment; false leads to the shortage dialog
            // instead.
            if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount))
            {
                
                button.Level += 1;
                // Saved at once so the level survives a restart; InitButtons reads it back with a
                // default of 0.
                PlayerPrefs.SetInt(button.Id + LevelPlayerPrefsPrefix, button.Level);
                PowerUp.SetPowerUpDurationTimeForPowerUpType(button.PowerUpType, button.Level);

                // On reaching level 5, the power-up is marked bought, which stops further buy
                // taps, and its full-upgrade achievement is reported.
                if (button.Level >= MaxPowerUpLevel)
                {
                    MarkItemAsBought(button);
                    ReportButtonAchievement(button);
                }
                else
                {
                    button.BottlesCount = PowerUpUpgradePrices[button.Level];
                    PlayerPrefs.SetInt(button.Id + BottlesCountPlayerPrefsPrefix, button.BottlesCount);
                }
            }
            else
            {
                // Blocks the Back button and turns off the scroll arrows while the dialog is open.
                popupOn = true;
                GameScrollArrow = false;
                GetComponent<MenuScreen>().ShowDialog("Get footballs",
                                  "Sorry, you have too few footballs to purchase the item.",
                                  MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
            }
        }
    }

    /// <summary>
    /// Items with a null AchievementId, the College Jersey and Survival Mode, report nothing.
    /// </summary>
    private static void ReportButtonAchievement(StoreButton button)
    {
        if (button.AchievementId != null)
            AchievementsController.ReportAchievement(button.AchievementId);
    }

    /// <summary>
    /// A successful vehicle purchase also makes that vehicle active at once.
    /// </summary>
    private void OnBuyVehicleButtonClicked(StoreButton button)
    {
        if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount))
        {
            MarkItemAsBought(button);
            SelectPlayerVehicle(button);
            ReportButtonAchievement(button);
        }
        else
        {
            popupOn = true;
            GameScrollArrow = false;
            GetComponent<MenuScreen>().ShowDialog("Get footballs",
                              "Sorry, you have too few footballs to purchase the item.",
                              MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
        }
    }

    /// <summary>
    /// Success marks the item bought, which saves "SurvivalModeIsBought" = 1 for the single
    /// Location item.
    /// </summary>
    private void OnBuyLocationButtonClicked(StoreButton button)
    {
        if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount))
        {
            MarkItemAsBought(button);
        }
        else
        {
            popupOn = true;
            GameScrollArrow = false;
            GetComponent<MenuScreen>().ShowDialog("Get footballs",
                              "Sorry, you have too few footballs to purchase the item.",
                              MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
        }
    }

    /// <summary>
    /// Raised only for bought items whose row background is tapped. A bought jersey becomes active;
    /// items of other types just stay checked.
    /// </summary>
    private static void OnStoreItemSelected(StoreButton button)
    {
        if (button.ButtonType == StoreMenuButtonType.Vehicle)
        {
            SelectPlayerVehicle(button);
        }
    }

    /// <summary>
    /// Saves 1 under "&lt;id&gt;IsBought", the key that IsVehicleBought and InitButtons read, and
    /// then clears the checked state.
    /// </summary>
    private static void MarkItemAsBought(StoreButton button)
    {
        button.IsBought = true;
        PlayerPrefs.SetInt(button.Id + IsBoughtPlayerPrefsPostfix, 1);
        StoreButton.Instance.UncheckAll();
    }

    /// <summary>
    /// Saves the enum value as an int under PlayerVehicleKey. It then clears IsSelected across the
    /// list before setting it here, so this row shows "Active".
    /// </summary>
    private static void SelectPlayerVehicle(StoreButton button)
    {
        PlayerPrefs.SetInt(PlayerVehicleKey, (int)button.PlayerVehicle);
        StoreButton.Instance.UnselectAll();
        button.IsSelected = true;
    }

    /// <summary>
    /// Buys the pack through Google billing; its success event credits the pack's footballs. The
    /// handlers are removed before they are added, so a pack is credited once.
    /// </summary>
    public static void BuyBottles(string prod_id)
    {
        GoogleIAB.purchaseSucceededEvent -= OnPurchaseSucceeded;
        GoogleIAB.purchaseSucceededEvent += OnPurchaseSucceeded;
        GoogleIAB.purchaseFailedEvent -= OnPurchaseFailed;
        GoogleIAB.purchaseFailedEvent += OnPurchaseFailed;
        GoogleIAB.purchaseProduct(prod_id);
    }

    /// <summary>
    /// Runs for every success event while subscribed, so the amount credited comes from the product
    /// id the event delivers.
    /// </summary>
    private static void OnPurchaseSucceeded(string prod_id)
    {
        AddBottlesToTotalBottlesCount(BottlesInPack(prod_id));
    }

    private static void OnPurchaseFailed(string reason)
    {
        Debug.Log("Purchase failed: " + reason);
    }

    /// <summary>
    /// A pack holds the number its id ends with: "com.waterfootball.7500" holds 7500.
    /// </summary>
    public static int BottlesInPack(string prod_id)
    {
        // Takes the text after the last dot. An id with no dot is parsed whole, and non-numeric
        // text makes int.Parse throw.
        return int.Parse(prod_id.Substring(prod_id.LastIndexOf('.') + 1));
    }

    private static void AddBottlesToTotalBottlesCount(int addBottleCount)
    {
        // The credit goes through StatsController, which holds the total shown in OnGUI.
        StatsController.Instance.BuyBottleOnStore(addBottleCount);
    }

    #endregion

    #endregion

    /// <summary>
    /// Each list row is a StoreButton. The static Instance is also a StoreButton, used as the
    /// container whose Buttons list holds the nine items and on which GetButtonsById, UncheckAll
    /// and UnselectAll are called.
    /// </summary>
    private class StoreButton : MenuListButton
    {

        #region Nested Types

        public delegate void StoreButtonEventsHandler(StoreButton button);

        #endregion

        #region Fields

        /// <summary>
        /// Replaced by each InitButtons call; buttons reached through an older Instance keep their
        /// old handlers.
        /// </summary>
        public static StoreButton Instance;

        /// <summary>
        /// A separate field from StoreMenuController.GameScrollArrow; inside this class, the simple
        /// name refers to this one.
        /// </summary>
        public static bool GameScrollArrow = false;

        #endregion

        #region Properties

        public StoreMenuController.StoreMenuButtonType ButtonType { get; set; }
        public PersonController.PlayerVehicle PlayerVehicle { get; set; }
        public PowerUp.PowerUpType PowerUpType { get; set; }
        /// <summary>
        /// For power-ups, the price of the next level; for other items, a fixed price.
        /// </summary>
        public int BottlesCount { get; set; }
        /// <summary>
        /// Power-ups use 0 to 5. -1 marks items without levels, which hides the pips and always
        /// shows the description.
        /// </summary>
        public int Level { get; set; }

        public string AchievementId { get; set; }

        public GUISkin OptionsSkin { get; set; }
        public GUISkin InGameSkin { get; set; }
        public Font DescriptionFont { get; set; }

        public Texture2D IconBackground { get; set; }
        public Texture2D Icon { get; set; }
        public Texture2D BottleIcon { get; set; }

        public Texture2D LevelIconOn { get; set; }
        public Texture2D LevelIconOff { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised by DisplayButton; with no subscriber, the tap is only logged.
        /// </summary>
        public event StoreButtonEventsHandler OnBuyButtonClicked;
        public event StoreButtonEventsHandler OnStoreItemSelected;

        #endregion

        #region Methods

        #region Static Methods

        /// <summary>
        /// Builds the nine items from saved state. Power-ups read "&lt;id&gt;BottlesCount",
        /// defaulting to the first price, "&lt;id&gt;IsBought", defaulting to false, and
        /// "&lt;id&gt;Level", defaulting to 0. The four jerseys have fixed prices and are selected
        /// when PlayerVehicleKey holds 0, 1, 2 or 3 respectively. The first jersey is free and
        /// always bought.
        /// </summary>
        public static void InitButtons()
        {
            Instance = new StoreButton
            {
                Buttons = new List<MenuListButton>
                {
                    new StoreButton
                    {
                        // Several keys in these initializers are literals, such as
                        // "GloveBottlesCount", rather than built from the id. Each must equal the
                        // id plus the suffix the controller writes, or saved progress is not read
                        // back.
                        Id = StoreMenuController.GoldenStaffButtonId,
                        Name = "Wide Receiver gloves",
                        ButtonType = StoreMenuController.StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.GoldenStaff,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt("GloveBottlesCount", StoreMenuController.PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("GloveIsBought")),
                        IsSelected = false,
                        Description = "Extend duration of magnetized gloves",
                        Level = PlayerPrefs.GetInt("GloveLevel", 0),
                        AchievementId = AchievementsController.FullyUpgradeMagnetAchievementId,
                        Icon = Resources.Load("icon-golden-staff") as Texture2D
                    },
                    new StoreButton
                    {
                        Id = StoreMenuController.WormHoleButtonId,
                        Name = "Mascot Ride",
                        ButtonType = StoreMenuController.StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.WormHole,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt("WormHoleBottlesCount", StoreMenuController.PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("WormHoleIsBought")),
                        IsSelected = false,
                        Description = "Increase duration of Mascot Ride",
                        Level = PlayerPrefs.GetInt("WormHoleLevel", 0),
                        AchievementId = AchievementsController.FullyUpgradeSkyAchievementId,
                        Icon = Resources.Load("icon-wormhole") as Texture2D
                    },
                    new StoreButton
                    {
                        Id = StoreMenuController.WineBoosterButtonId,
                        Name = "Juice",
                        ButtonType = StoreMenuController.StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.WineBooster,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt("Energy DrinkBottlesCount", StoreMenuController.PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("Energy DrinkIsBought")),
                        IsSelected = false,
                        Description = "Increase duration of speedboost",
                        Level = PlayerPrefs.GetInt(StoreMenuController.WineBoosterButtonId + StoreMenuController.LevelPlayerPrefsPrefix, 0),
                        AchievementId = AchievementsController.FullyUpgradeBigBiteAchievementId,
                        Icon = Resources.Load("icon-megabottle") as Texture2D
                    },
                    new StoreButton
                    {
                        Id = StoreMenuController.TigerClawButtonId,
                        Name = "#Royal",
                        ButtonType = StoreMenuController.StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.TigerClaw,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt("TigerClawBottlesCount", StoreMenuController.PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("TigerClawIsBought")),
                        IsSelected = false,
                        Description = "Increase duration of immortality",
                        Level = PlayerPrefs.GetInt(StoreMenuController.TigerClawButtonId + StoreMenuController.LevelPlayerPrefsPrefix, 0),
                        AchievementId = AchievementsController.FullyUpgradeShieldAchievementId,
                        Icon = Resources.Load("icon-lion") as Texture2D
                    },
                    new StoreButton
                    {
                        Id = StoreMenuController.TheFatDragonButtonId,
                        Name = "College Jersey",
                        ButtonType = StoreMenuController.StoreMenuButtonType.Vehicle,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.TheFatDragon,
                        BottlesCount = 0,
                        IsBought = true,
                        IsSelected = PlayerPrefs.GetInt(StoreMenuController.PlayerVehicleKey, 0) == 0,
                        Description = "Die once and start again",
                        Level = -1,
                        AchievementId = null,
                        Icon = Resources.Load("icon-dragon") as Texture2D
                    },
                    new StoreButton
                    {
                        Id = StoreMenuController.HoverBoardButtonId,
                        Name = "Away Jersey",
                        ButtonType = StoreMenuController.StoreMenuButtonType.Vehicle,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.HoverBoard,
                        BottlesCount = 25000,
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("HoverBoardIsBought")),
                        IsSelected = PlayerPrefs.GetInt(StoreMenuController.PlayerVehicleKey, 0) == 1,
                        Description = "2 Lives for Jarvis",
                        Level = -1,
                        AchievementId = AchievementsController.UnlockHoverBoardAchievementId,
                        Icon = Resources.Load("icon-hoverboard") as Texture2D
                    },
                    new StoreButton
                    {
                        Id = StoreMenuController.StolenCapeButtonId,
                        Name = "Retro Jersey",
                        ButtonType = StoreMenuController.StoreMenuButtonType.Vehicle,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.StolenCape,
                        BottlesCount = 30000,
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("StolenCapeIsBought")),
                        IsSelected = PlayerPrefs.GetInt(StoreMenuController.PlayerVehicleKey, 0) == 2,
                        Description = "3 Lives for Jarvis",
                        Level = -1,
                        AchievementId = AchievementsController.UnlockStolenCapeAchievementId,
                        Icon = Resources.Load("icon-stolencape") as Texture2D
                    },
                    new StoreButton
                    {
                        Id = StoreMenuController.UFOFromPlutoButtonId,
                        Name = "Home Jersey",
                        ButtonType = StoreMenuController.StoreMenuButtonType.Vehicle,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.UFOFromPluto,
                        BottlesCount = 45000,
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("UFOFromPlutoIsBought")),
                        IsSelected = PlayerPrefs.GetInt(StoreMenuController.PlayerVehicleKey, 0) == 3,
                        Description = "5 Lives for Jarvis",
                        Level = -1,
                        AchievementId = AchievementsController.UnlockUFOFromPluto,
                        Icon = Resources.Load("icon-ufo") as Texture2D
                    },
                     new StoreButton
                    {
                        Id = StoreMenuController.SurvivalModeButtonId,
                        Name = "Survival Mode",
                        ButtonType = StoreMenuController.StoreMenuButtonType.Location,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = 50000,
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("SurvivalModeIsBought")),
                        IsSelected = false,
                        Description = "More Footballs More Energy",
                        Level = -1,
                        AchievementId = null,
                        Icon = Resources.Load("icon-survival") as Texture2D
                    }

                }
            };
        }

        /// <summary>
        /// Draws one row at vertical offset padding. It first handles taps on the buy area and on
        /// the background, then draws, on top, the Buy caption, icon, name, price or status, price
        /// icon, level pips and description.
        /// </summary>
        public override void DisplayButton(float padding, bool handleTap)
        {
            int fontSize = 0;
            // Picks the name font size from screen height: up to 520 px gives 25, up to 1200 gives
            // 30, and anything taller gives 50.
            if (Screen.height <= 520)
            {
                fontSize = 25;
            }
            else if (Screen.height <= 1200)
            {
                fontSize = 30;
            }
            else if (Screen.height >= 2000)
            {
                fontSize = 50;
            }
            else
            {
                fontSize = 50;
            }
            GUI.skin = MenuSkin;

            // The casts rely on Start having assigned StoreButtonInfo objects to Info and
            // CheckedInfo; any other type throws InvalidCastException.
            var info = IsChecked ? (StoreMenuController.StoreButtonInfo)CheckedInfo : (StoreMenuController.StoreButtonInfo)Info;

            #region Handle taps

            var buyButtonStyle = new GUIStyle(OptionsSkin.button) { font = ButtonNameFont };

            buyButtonStyle.padding.top = 2;

            // The buy rect is handled here even after purchase; the controller ignores taps on a
            // bought item, so it is neither charged nor reported again.
            if (AudioController.ButtonSound(Tools.ScaledRect(info.buyButtonRect.x, info.buyButtonRect.y + padding, info.buyButtonRect.width, info.buyButtonRect.height), string.Empty, buyButtonStyle))
            {
                Debug.Log("Buy button '" + Name + "' clicked");

                if (OnBuyButtonClicked != null)
                {
                    OnBuyButtonClicked(this);
                }
            }

            var clickButtonStyle = new GUIStyle
            {
                normal =
                {
                    background = ButtonBackground
                }
            };

            // Background taps are acted on only when handleTap is true, unlike taps on the buy
            // area above.
            if (AudioController.ButtonSound(Tools.ScaledRect(info.backgroundRect.x, info.backgroundRect.y + padding, info.backgroundRect.width, info.backgroundRect.height, true), string.Empty, clickButtonStyle))
            {
                if (handleTap)
                {
                    // Unchecks the rows and then checks this one, so this row switches to the
                    // checked layout.
                    Instance.UncheckAll();
                    SetChecked(this);

                    if (IsBought && OnStoreItemSelected != null)
                    {
                        OnStoreItemSelected(this);
                    }
                }
            }

            #endregion

            #region Display button's content

            // Draws the visible Buy caption over the same rect whose tap is handled above.
            if (IsBought == false)
            {
                AudioController.ButtonSound(Tools.ScaledRect(info.buyButtonRect.x, info.buyButtonRect.y + padding, info.buyButtonRect.width, info.buyButtonRect.height), "Buy", buyButtonStyle);
            }
            GUIStyle iconStyle;

            if (Icon != null)
            {
                iconStyle = new GUIStyle
                {
                    normal =
                    {
                        background = Icon
                    }
                };

                AudioController.ButtonSound(Tools.ScaledRect(info.iconRect.x, info.iconRect.y + padding, info.iconRect.width, info.iconRect.height), string.Empty, iconStyle);
            }

            var style = new GUIStyle { font = ButtonNameFont, fontSize = fontSize, alignment = TextAnchor.MiddleLeft, normal = { textColor = new Color(1f, 1f, 1f) } };

            GUI.Label(Tools.ScaledRect(info.nameRect.x, info.nameRect.y + padding, info.nameRect.width, info.nameRect.height), Name, style);

            // Price column, right-aligned and set in the in-game skin's font.
            style = new GUIStyle {font = InGameSkin.font,fontSize = 50, alignment = TextAnchor.MiddleRight, normal = { textColor = IsBought == false ? new Color(1f, 1f, 1f) : new Color(1f, 1f, 1f) } };

            string bottlesLabel;

            // An unbought item shows its price, with 25000 shown as "25,000" in English cultures.
            // A bought, selected jersey shows "Active"; any other bought item shows "Bought".
            if (IsBought == false)
            {
                bottlesLabel = string.Format("{0:N0}", BottlesCount);
            }
            else if (IsSelected)
            {
                bottlesLabel = "Active";
            }
            else
            {
                bottlesLabel = "Bought";
            }

            GUI.Label(Tools.ScaledRect(info.bottlesRect.x, info.bottlesRect.y + padding, info.bottlesRect.width, info.bottlesRect.height), bottlesLabel, style);

            if (IsBought == false)
            {
                iconStyle = new GUIStyle { normal = { background = BottleIcon } };

                AudioController.ButtonSound(Tools.ScaledRect(info.bottleIconRect.x, info.bottleIconRect.y + padding, info.bottleIconRect.width, info.bottleIconRect.height), string.Empty, iconStyle);
            }

            // Draws MaxPowerUpLevel pips for power-ups. At Level 3, pips 0 to 2 use LevelIconOn
            // and pips 3 and 4 use LevelIconOff, each shifted right by levelIconPaddingX.
            if (Level > -1)
            {
                for (var i = 0; i != StoreMenuController.MaxPowerUpLevel; i++)
                {
                    iconStyle = new GUIStyle { normal = { background = i <= Level - 1 ? LevelIconOn : LevelIconOff } };
                    AudioController.ButtonSound(Tools.ScaledRect(info.levelIconRect.x + (i * info.levelIconPaddingX), info.levelIconRect.y + padding, info.levelIconRect.width, info.levelIconRect.height), string.Empty, iconStyle);
                }
            }

            // The description is always shown for items without levels; for power-ups, only while
            // the row is checked.
            if (Level == -1 || IsChecked)
            {
                style = new GUIStyle
                {
                    font = DescriptionFont,
                    fontSize = 25,
                    alignment = TextAnchor.MiddleLeft,
                    normal =
                    {
                        textColor =
                            new Color(1f, 1f, 1f)
                    }
                };

                // Items without levels place their description by the unchecked layout even when
                // checked, so checking them does not move it.
                var descriptionInfo = Level == -1 ? (StoreMenuController.StoreButtonInfo)Info : info;

                GUI.Label(Tools.ScaledRect(descriptionInfo.descriptionRect.x, descriptionInfo.descriptionRect.y + padding, descriptionInfo.descriptionRect.width, descriptionInfo.descriptionRect.height), Description, style);
            }

            #endregion
        }

        #endregion

        #endregion
    }
}
