/*
 * Runs the store screen. Start builds a static catalogue of nine StoreButton items from
 * PlayerPrefs: four upgradable power-ups, four lives items and one unlockable mode. Each item gets
 * the inspector's skins, fonts and textures, and the items are drawn in three titled series
 * through MenuScreen's scroll-view callback. Buy clicks are routed by item type to handlers that
 * spend currency via StatsController and save level, price, bought and selected state under keys
 * made from the item Id plus a suffix. OnGUI draws the fixed parts: a purchase banner, the
 * currency total, a link to the currency menu and Back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreMenuController : MonoBehaviour {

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
    /// Decides which buy handler runs and whether selecting a bought item changes the active
    /// vehicle.
    /// </summary>
    public enum StoreMenuButtonType {
        PowerUp,
        Vehicle,
        Location
    }

    [Serializable]
    public class StoreButtonInfo : MenuListButton.ButtonInfo {
        public Rect iconRect;
        public Rect iconPadding;
        public Rect iconBackgroundRect;
        public Rect bottlesRect;
        public Rect descriptionRect;
        public Rect bottleIconRect;
        public Rect levelIconRect;
        public float levelIconPaddingX;
        public Rect buyButtonRect;
    }

    /// <summary>
    /// Layouts for unchecked rows and for the checked row; DisplayButton picks one according to
    /// IsChecked.
    /// </summary>
    public StoreButtonInfo buttonsInfo = null;
    public StoreButtonInfo buttonsCheckedInfo = null;

    public float labelsTopPadding;
    public float labelsBottomPadding;
    public float buttonsPadding;

    public Texture2D buttonBackground;
    public Texture2D iconBackground;
    public Texture2D bottleIcon;
    public Texture2D levelIconOn;
    public Texture2D levelIconOff;
    public Texture2D bannerTexture;

    public GUIStyle customGUIStyle;

    /// <summary>
    /// One store row. The static Instance is a container whose Buttons list holds the nine
    /// catalogue items. UncheckAll, UnselectAll and GetButtonsById are called on that container to
    /// act across items.
    /// </summary>
    private class StoreButton : MenuListButton {

        public static StoreButton Instance;

        public static bool GameScrollArrow = false;

        /// <summary>
        /// Both events are raised from DisplayButton, and the outer controller subscribes to them
        /// in Start.
        /// </summary>
        public delegate void StoreButtonEventsHandler(StoreButton button);
        public event StoreButtonEventsHandler OnBuyButtonClicked;
        public event StoreButtonEventsHandler OnStoreItemSelected;

        /// <summary>
        /// Only the property that matches ButtonType carries a real value; InitButtons sets the
        /// other one to None.
        /// </summary>
        public StoreMenuButtonType ButtonType { set; get; }
        public PersonController.PlayerVehicle PlayerVehicle { set; get; }
        public PowerUp.PowerUpType PowerUpType { set; get; }

        /// <summary>
        /// Price in currency. For power-ups it is the price of the next upgrade; for other items it
        /// is a fixed cost.
        /// </summary>
        public int BottlesCount { set; get; }
        /// <summary>
        /// Upgrade level of a power-up, from 0 up to MaxPowerUpLevel. -1 marks items without
        /// levels, which hides the level pips and always shows the description.
        /// </summary>
        public int Level { set; get; }
        public string AchievementId { set; get; }

        public GUISkin OptionsSkin { set; get; }
        public GUISkin InGameSkin { set; get; }
        public Font DescriptionFont { set; get; }

        public Texture2D IconBackground { set; get; }
        public Texture2D Icon { set; get; }
        public Texture2D BottleIcon { set; get; }
        public Texture2D LevelIconOn { set; get; }
        public Texture2D LevelIconOff { set; get; }

        /// <summary>
        /// Rebuilds the catalogue from saved state, using keys formed as the Id plus a suffix, e.g.
        /// GoldenStaffLevel. Power-ups default to level 0, the first price (1000) and not bought.
        /// Lives items read only the bought flag, and each is selected when the stored
        /// PlayerVehicle integer equals 0, 1, 2 or 3 respectively. That integer defaults to 0, so
        /// the free first lives item is active on a fresh install. Resources.Load yields null for a
        /// missing texture, leaving Icon null.
        /// </summary>
        public static void InitButtons() {
            Instance = new StoreButton {
                Buttons = new List<MenuListButton> {
                    new StoreButton {
                        // A power-up's bought flag is written only after its final upgrade.
                        // Convert.ToBoolean maps any nonzero stored value to true.
                        Id = GoldenStaffButtonId,
                        Name = "Magnet",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.GoldenStaff,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt(GoldenStaffButtonId + BottlesCountPlayerPrefsPrefix, PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(GoldenStaffButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "Increase the duration of the Magnet",
                        Level = PlayerPrefs.GetInt(GoldenStaffButtonId + LevelPlayerPrefsPrefix, 0),
                        AchievementId = "in.ellavel.gangnamrun.fullyupgrademagnet",
                        Icon = Resources.Load("icon-golden-staff") as Texture2D
                    },
                    new StoreButton {
                        Id = WormHoleButtonId,
                        Name = "Ruff Rider",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.WormHole,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt(WormHoleButtonId + BottlesCountPlayerPrefsPrefix, PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(WormHoleButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "Increase the duration of the Ruff Rider",
                        Level = PlayerPrefs.GetInt(WormHoleButtonId + LevelPlayerPrefsPrefix, 0),
                        AchievementId = "in.ellavel.gangnamrun.fullyupgradedoodledoo",
                        Icon = Resources.Load("icon-wormhole") as Texture2D
                    },
                    new StoreButton {
                        Id = WineBoosterButtonId,
                        Name = "Big Bite",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.WineBooster,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt(WineBoosterButtonId + BottlesCountPlayerPrefsPrefix, PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(WineBoosterButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "Increase the duration of the Big Bite",
                        Level = PlayerPrefs.GetInt(WineBoosterButtonId + LevelPlayerPrefsPrefix, 0),
                        AchievementId = "in.ellavel.gangnamrun.fullyupgrade2xbigbite",
                        Icon = Resources.Load("icon-megabottle") as Texture2D
                    },
                    new StoreButton {
                        Id = TigerClawButtonId,
                        Name = "Shield",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.TigerClaw,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt(TigerClawButtonId + BottlesCountPlayerPrefsPrefix, PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(TigerClawButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "Increase the duration of the Shield",
                        Level = PlayerPrefs.GetInt(TigerClawButtonId + LevelPlayerPrefsPrefix, 0),
                        AchievementId = "in.ellavel.gangnamrun.fullyupgradeshield",
                        Icon = Resources.Load("icon-lion") as Texture2D
                    },
                    new StoreButton {
                        Id = TheFatDragonButtonId,
                        Name = "Catch Me If YOu Can",
                        ButtonType = StoreMenuButtonType.Vehicle,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.TheFatDragon,
                        BottlesCount = 0,
                        IsBought = true,
                        IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == 0,
                        Description = "Die once and start again",
                        Level = -1,
                        AchievementId = null,
                        Icon = Resources.Load("icon-dragon") as Texture2D
                    },
                    new StoreButton {
                        Id = HoverBoardButtonId,
                        Name = "Magic Of Maze",
                        ButtonType = StoreMenuButtonType.Vehicle,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.HoverBoard,
                        BottlesCount = 25000,
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(HoverBoardButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == 1,
                        Description = "2 Lives for Maze",
                        Level = -1,
                        AchievementId = "in.ellavel.gangnamrun.unlockhoverboard",
                        Icon = Resources.Load("icon-hoverboard") as Texture2D
                    },
                    new StoreButton {
                        Id = StolenCapeButtonId,
                        Name = "Super Maze",
                        ButtonType = StoreMenuButtonType.Vehicle,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.StolenCape,
                        BottlesCount = 30000,
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(StolenCapeButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == 2,
                        Description = "3 Lives for Maze",
                        Level = -1,
                        AchievementId = "in.ellavel.gangnamrun.unlockstolencape",
                        Icon = Resources.Load("icon-stolencape") as Texture2D
                    },
                    new StoreButton {
                        Id = UFOFromPlutoButtonId,
                        Name = "Desert King",
                        ButtonType = StoreMenuButtonType.Vehicle,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.UFOFromPluto,
                        BottlesCount = 45000,
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(UFOFromPlutoButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == 3,
                        Description = "5 Lives for Maze",
                        Level = -1,
                        AchievementId = "in.ellavel.gangnamrun.unlockufofrompluto",
                        Icon = Resources.Load("icon-ufo") as Texture2D
                    },
                    new StoreButton {
                        Id = SurvivalModeButtonId,
                        Name = "Survival Mode",
                        ButtonType = StoreMenuButtonType.Location,
                        PowerUpType = PowerUp.PowerUpType.None,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = 50000,
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(SurvivalModeButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "No fuel cells. No Fly\nThink you can beat this?",
                        Level = -1,
                        AchievementId = null,
                        Icon = Resources.Load("icon-survival") as Texture2D
                    }
                }
            };
        }

        /// <summary>
        /// Draws one row at vertical offset padding, and the drawing order matters with overlapping
        /// IMGUI buttons. An invisible buy button is drawn first so it takes a click on its area
        /// before the row background does. The background is then drawn over it, so the visible Buy
        /// label is drawn again on top. Icons and pips are drawn as ButtonSound buttons whose
        /// results are ignored.
        /// </summary>
        public override void DisplayButton(float padding, bool handleTap) {
            GUI.skin = MenuSkin;
            // The casts rely on Start having assigned StoreButtonInfo objects to both Info and
            // CheckedInfo.
            StoreButtonInfo info = IsChecked ? (StoreButtonInfo) CheckedInfo : (StoreButtonInfo) Info;

            GUIStyle customGUIStyle = new GUIStyle(OptionsSkin.button);
            customGUIStyle.font = ButtonNameFont;
            customGUIStyle.padding.top = 2;
            if (AudioController.ButtonSound(Tools.ScaledRect(info.buyButtonRect.x, info.buyButtonRect.y + padding, info.buyButtonRect.width, info.buyButtonRect.height), string.Empty, customGUIStyle)) {
                Debug.Log("Buy button '" + Name + "' clicked");
                // Buy has no effect once the item is bought, so a power-up at the maximum level
                // cannot be bought again.
                if (!IsBought && OnBuyButtonClicked != null) OnBuyButtonClicked(this);
            }

            GUIStyle normalButtonStyle = new GUIStyle();
            normalButtonStyle.normal.background = ButtonBackground;
            
            // Background taps count only when handleTap is true. A tap leaves this row as the only
            // checked one, and for a bought item it also raises OnStoreItemSelected.
            if (AudioController.ButtonSound(Tools.ScaledRect(info.backgroundRect.x, info.backgroundRect.y + padding, info.backgroundRect.width, info.backgroundRect.height, true, false), string.Empty, normalButtonStyle) && handleTap) {
                Instance.UncheckAll();
                SetChecked(this);
                if (IsBought && OnStoreItemSelected != null) OnStoreItemSelected(this);
            }

            if (!IsBought) AudioController.ButtonSound(Tools.ScaledRect(info.buyButtonRect.x, info.buyButtonRect.y + padding, info.buyButtonRect.width, info.buyButtonRect.height), "Buy", customGUIStyle);

            if (Icon != null) {
                GUIStyle iconStyle = new GUIStyle();
                iconStyle.normal.background = Icon;
                AudioController.ButtonSound(Tools.ScaledRect(info.iconRect.x, info.iconRect.y + padding, info.iconRect.width, info.iconRect.height), string.Empty, iconStyle);
            }

            GUIStyle textNameStyle = new GUIStyle();
            textNameStyle.font = ButtonNameFont;
            textNameStyle.alignment = TextAnchor.MiddleLeft;
            textNameStyle.normal.textColor = new Color(1, 1, 1);
            GUI.Label(Tools.ScaledRect(info.nameRect.x, info.nameRect.y + padding, info.nameRect.width, info.nameRect.height), Name, textNameStyle);

            GUIStyle textBottlesStyle = new GUIStyle();
            textBottlesStyle.font = InGameSkin.font;
            textBottlesStyle.alignment = TextAnchor.MiddleRight;
            textBottlesStyle.normal.textColor = new Color(1, 1, 1);
            // Items not yet bought show their price with N0 grouping, so 25000 shows as 25,000
            // under comma grouping. Bought items show Active when selected, else Bought.
            string labelText = !IsBought ? BottlesCount.ToString("N0") : (IsSelected ? "Active" : "Bought");
            GUI.Label(Tools.ScaledRect(info.bottlesRect.x, info.bottlesRect.y + padding, info.bottlesRect.width, info.bottlesRect.height), labelText, textBottlesStyle);

            if (!IsBought) {
                GUIStyle bottleIconStyle = new GUIStyle();
                bottleIconStyle.normal.background = BottleIcon;
                AudioController.ButtonSound(Tools.ScaledRect(info.bottleIconRect.x, info.bottleIconRect.y + padding, info.bottleIconRect.width, info.bottleIconRect.height), string.Empty, bottleIconStyle);
            }

            // Draws MaxPowerUpLevel pips spaced by levelIconPaddingX. Pip i is lit when i is below
            // Level, so Level 2 lights pips 0 and 1 and leaves pips 2 to 4 off.
            if (Level > -1) {
                for (int i = 0; i != MaxPowerUpLevel; i++) {
                    GUIStyle levelButtonStyle = new GUIStyle();
                    levelButtonStyle.normal.background = (i <= Level - 1) ? LevelIconOn : LevelIconOff;
                    AudioController.ButtonSound(Tools.ScaledRect(info.levelIconRect.x + (i) * info.levelIconPaddingX, info.levelIconRect.y + padding, info.levelIconRect.width, info.levelIconRect.height), string.Empty, levelButtonStyle);
                }
            }

            // Items without levels always show the description; power-ups show it only while
            // checked. Items without levels always place it with the unchecked layout, even while
            // checked.
            if (Level == -1 || IsChecked) {
                GUIStyle textDescriptionStyle = new GUIStyle();
                textDescriptionStyle.font = DescriptionFont;
                textDescriptionStyle.alignment = TextAnchor.MiddleLeft;
                textDescriptionStyle.normal.textColor = new Color(1, 1, 1);
                StoreButtonInfo infoDescription = (Level == -1 ? (StoreButtonInfo)Info : info);
                GUI.Label(Tools.ScaledRect(infoDescription.descriptionRect.x, infoDescription.descriptionRect.y + padding, infoDescription.descriptionRect.width, infoDescription.descriptionRect.height), Description, textDescriptionStyle);
            }

        }
    }

    /// <summary>
    /// Item ids serve both as PlayerPrefs key stems and as lookup keys for GetButtonsById.
    /// </summary>
    public const string GoldenStaffButtonId = "GoldenStaff";
    public const string WormHoleButtonId = "WormHole";
    public const string WineBoosterButtonId = "WineBooster";
    public const string TigerClawButtonId = "TigerClaw";
    public const string TheFatDragonButtonId = "TheFatDragon";
    public const string HoverBoardButtonId = "HoverBoard";
    public const string StolenCapeButtonId = "StolenCape";
    public const string UFOFromPlutoButtonId = "UFOFromPluto";
    public const string SurvivalModeButtonId = "SurvivalMode";

    /// <summary>
    /// Suffixes appended to an Id to form PlayerPrefs keys, e.g. WormHole plus BottlesCount gives
    /// WormHoleBottlesCount.
    /// </summary>
    public const string LevelPlayerPrefsPrefix = "Level";
    public const string BottlesCountPlayerPrefsPrefix = "BottlesCount";
    public const string IsBoughtPlayerPrefsPostfix = "IsBought";

    /// <summary>
    /// Holds the active vehicle as the integer cast of PersonController.PlayerVehicle.
    /// </summary>
    public const string PlayerVehicleKey = "PlayerVehicle";

    /// <summary>
    /// Currency added by each completed purchase made through BuyBottles, whichever product id was
    /// bought.
    /// </summary>
    private const int UpgradeEverythingBottlesQuantity = 7500;

    private static string UpgradeEverythingInAppPurchaseId = "com.mazerunner.7500";
    private static string UpgradeEverythingInAppPurchaseId1 = "com.mazerunner.45000";
    private static string UpgradeEverythingInAppPurchaseId2 = "com.mazerunner.180000";
    private static string UpgradeEverythingInAppPurchaseId3 = "com.mazerunner.500000";
    private static string UpgradeEverythingInAppPurchaseId4 = "com.mazerunner.1200000";

    private static string RemoveAddsID = "com.mazerunner.removeadds";

    private static string[] InAppPurchaseIds = new[] { RemoveAddsID ,UpgradeEverythingInAppPurchaseId, UpgradeEverythingInAppPurchaseId1, UpgradeEverythingInAppPurchaseId2, UpgradeEverythingInAppPurchaseId3, UpgradeEverythingInAppPurchaseId4};

   

    /// <summary>
    /// Level at which a power-up stops upgrading, and also the number of pips drawn per row.
    /// </summary>
    public const int MaxPowerUpLevel = 5;
    /// <summary>
    /// Cost of the next upgrade, indexed by the current level. At level 0 the cost is 1000; at
    /// level 4 it costs 15000 to reach level 5.
    /// </summary>
    private static readonly int[] PowerUpUpgradePrices = new[] { 1000, 3000, 8000, 10000, 15000 };

    /// <summary>
    /// Set true when the store starts, and false when Back returns to a running game.
    /// </summary>
    public static bool GameScrollArrow = false;

    /// <summary>
    /// Reads ownership straight from PlayerPrefs without the catalogue, so it works before
    /// InitButtons. Any vehicle other than the three priced ones, including None and TheFatDragon,
    /// leaves the name null and counts as bought.
    /// </summary>
    public static bool IsVehicleBought(PersonController.PlayerVehicle vehicle) {
        string vehicleButtonName = null;
        switch (vehicle) {
            case PersonController.PlayerVehicle.HoverBoard:
                vehicleButtonName = HoverBoardButtonId;
                break;
            case PersonController.PlayerVehicle.StolenCape:
                vehicleButtonName = StolenCapeButtonId;
                break;
            case PersonController.PlayerVehicle.UFOFromPluto:
                vehicleButtonName = UFOFromPlutoButtonId;
                break;
        }

        return (vehicleButtonName == null || PlayerPrefs.GetInt(vehicleButtonName + IsBoughtPlayerPrefsPostfix) != 0);
    }

    /// <summary>
    /// Subscribes the scroll content, then builds the catalogue. InitButtons must run before the
    /// loop, because the loop copies the inspector assets and layouts onto every catalogue button
    /// and hooks up both events.
    /// </summary>
    void Start() {
        GameScrollArrow = true;
        GetComponent<MenuScreen>().OnScrollViewGUI += DisplayContent;

        StoreButton.InitButtons();

        foreach (StoreButton button in StoreButton.Instance.Buttons) {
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
            button.OnBuyButtonClicked += OnBuyButtonClicked;
            button.OnStoreItemSelected += OnStoreItemSelected;
        }
    }
    
    void Update() {

    }

    /// <summary>
    /// Draws the fixed parts outside the scroll view; the store rows themselves come through
    /// DisplayContent.
    /// </summary>
    void OnGUI() {

        GUI.depth = 0;

        // Tapping the banner starts a store purchase of the first product id.
        if (AudioController.ButtonSound(Tools.ScaleRect(bannerRect), string.Empty, customGUIStyle)) {
            BuyBottles(UpgradeEverythingInAppPurchaseId);
        }

        GUI.skin = menuSkin;

        GUIStyle bottlesStyle = new GUIStyle {
            font = bottlesFont,
            alignment = TextAnchor.MiddleLeft,
            normal =
                {
                    textColor = new Color(1f, 1f, 1f),
                }
        };

        // The total is read again on each call, so it reflects a purchase at once.
        GUI.Label(Tools.ScaleRect(bottlesRect,false), string.Format("{0:N0}", StatsController.Instance.TotalBottles), bottlesStyle);

        GUIStyle bottlesIconStyle = new GUIStyle() {
            normal =
                {
                    background = bottleIcon,
                }
        };

        AudioController.ButtonSound(Tools.ScaleRect(bottlesIconRect, false), string.Empty, bottlesIconStyle);

        if (AudioController.ButtonSound(Tools.ScaleRect(getBottlesButtonRect), "Get fuel cells")) {
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.BottlesMenu);
        }

        // Back first clears any checked row. During a run it hides the store and shows the death
        // screen; otherwise it goes to the main menu.
        if (AudioController.ButtonSound(Tools.ScaleRect(backButtonRect), "Back")) {
            StoreButton.Instance.UncheckAll();
            if (UIController.GameRunning) {
                GameScrollArrow = false;
                SelectModeSceneController.Instance.HideMenu(SelectModeSceneController.UIType.StoreMenu);
                UIController.Instance.SetUiType(UIController.UIType.DeathScreen);
            } else {
                SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
            }
        }


    }

    /// <summary>
    /// Lays out three series one below another. Each value returned by DisplayButtonsSeries is
    /// added to offsetY, and ScaleScalar turns that sum into the top of the next group.
    /// </summary>
    void DisplayContent(bool handleTap) {
        float offsetY = 0;

        // offsetY is still 0 here, so the first group starts at the top.
        GUI.BeginGroup(new Rect(0, Tools.ScaleScalar(offsetY), Screen.width, Screen.height));
        MenuScreen.ButtonsSeriesInfo seriesInfo = new MenuScreen.ButtonsSeriesInfo() {
            buttonsPadding = new Rect(0, 0, 0, buttonsPadding),
            labelBottomPadding = labelsBottomPadding,
            labelTopPadding = labelsTopPadding,
            labelRect = labelsRect
        };

        offsetY += GetComponent<MenuScreen>().DisplayButtonsSeries("Powerups", StoreButton.Instance.GetButtonsById(new List<string>() { GoldenStaffButtonId, WormHoleButtonId, WineBoosterButtonId, TigerClawButtonId }), seriesInfo, handleTap);
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, Tools.ScaleScalar(offsetY), Screen.width, Screen.height));
        offsetY += GetComponent<MenuScreen>().DisplayButtonsSeries("Lives", StoreButton.Instance.GetButtonsById(new List<string>() { TheFatDragonButtonId, HoverBoardButtonId, StolenCapeButtonId, UFOFromPlutoButtonId }), seriesInfo, handleTap);
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, Tools.ScaleScalar(offsetY), Screen.width, Screen.height));
        offsetY += GetComponent<MenuScreen>().DisplayButtonsSeries("Unlock Levels", StoreButton.Instance.GetButtonsById(new List<string>() { SurvivalModeButtonId }), seriesInfo, handleTap);
        GUI.EndGroup();
    }

    /// <summary>
    /// Dispatches a buy click to the handler for the item's ButtonType.
    /// </summary>
    void OnBuyButtonClicked(StoreButton button) {
        switch (button.ButtonType) {
            case StoreMenuButtonType.PowerUp:
                OnUpgradePowerUpButtonClicked(button);
                var dict = new Dictionary<string, string>();
                dict.Add("Power up", button.Name);
                dict.Add(LevelPlayerPrefsPrefix, button.Level.ToString());
                break;
            case StoreMenuButtonType.Vehicle:
                OnBuyVehicleButtonClicked(button);
                var dict2 = new Dictionary<string, string>();
                dict2.Add("Vehicle", button.Name);
                break;
            case StoreMenuButtonType.Location:
                OnBuyLocationButtonClicked(button);
                var dict3 = new Dictionary<string, string>();
                dict3.Add("Location", button.Name);
                break;
        }
    }

    /// <summary>
    /// Upgrades one level when TakeBottleLikeGameCoins accepts the price. Trace from level 3 at
    /// price 10000: the level becomes 4 and is saved, the duration is updated, and the next price
    /// PowerUpUpgradePrices[4] = 15000 is saved. From level 4 the level becomes 5, which marks the
    /// item bought and reports its achievement instead of reading another price.
    /// </summary>
    void OnUpgradePowerUpButtonClicked(StoreButton button) {
        // Stops a power-up that is already at the maximum level from upgrading further.
        if (button.Level >= MaxPowerUpLevel) return;

        Debug.Log("Distract gems:"+button.BottlesCount);

        if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount)) {
            button.Level += 1;
            // Saved under the Id plus Level, e.g. TigerClawLevel.
            PlayerPrefs.SetInt(button.Id + LevelPlayerPrefsPrefix, button.Level);

            PowerUp.SetPowerUpDurationTimeForPowerUpType(button.PowerUpType, button.Level);

            if (button.Level >= MaxPowerUpLevel) {
                MarkItemAsBought(button);
                ReportButtonAchievement(button);
            } else {
                button.BottlesCount = PowerUpUpgradePrices[button.Level];
                PlayerPrefs.SetInt(button.Id + BottlesCountPlayerPrefsPrefix, button.BottlesCount);
            }
        } else {
            GetComponent<MenuScreen>().ShowDialog("Get fuel cells", "Sorry, you have too few fuel cells to purchase the item.", MenuScreen.DialogInfo.DialogButtonsType.Ok);
        }
    }

    /// <summary>
    /// Items with a null AchievementId, such as the free lives item and Survival Mode, report
    /// nothing.
    /// </summary>
    static void ReportButtonAchievement(StoreButton button) {
        if (button.AchievementId != null) {
            AchievementsController.ReportAchievement(button.AchievementId);
        }
    }

    /// <summary>
    /// A lives item that has just been bought becomes the active one straight away.
    /// </summary>
    void OnBuyVehicleButtonClicked(StoreButton button) {
        if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount)) {
            MarkItemAsBought(button);
            SelectPlayerVehicle(button);
            ReportButtonAchievement(button);
        } else {
            GetComponent<MenuScreen>().ShowDialog("Get fuel cells", "Sorry, you have too few fuel cells to purchase the item.", MenuScreen.DialogInfo.DialogButtonsType.Ok);
        }
    }

    void OnBuyLocationButtonClicked(StoreButton button) {
        if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount)) {
            MarkItemAsBought(button);
        } else {
            GetComponent<MenuScreen>().ShowDialog("Get fuel cells", "Sorry, you have too few fuel cells to purchase the item.", MenuScreen.DialogInfo.DialogButtonsType.Ok);
        }
    }

    /// <summary>
    /// Selecting a bought item matters only for lives items; other types are ignored.
    /// </summary>
    static void OnStoreItemSelected(StoreButton button) {
        if (button.ButtonType == StoreMenuButtonType.Vehicle) {
            SelectPlayerVehicle(button);
        } else {
            return;
        }
    }

    /// <summary>
    /// Updates the in-memory flag and PlayerPrefs together, then clears the checked row so no row
    /// keeps the checked layout.
    /// </summary>
    static void MarkItemAsBought(StoreButton button) {
        button.IsBought = true;
        PlayerPrefs.SetInt(button.Id + IsBoughtPlayerPrefsPostfix, 1);
        StoreButton.Instance.UncheckAll();
    }

    /// <summary>
    /// Saves the vehicle, then clears other selections through UnselectAll before marking this item
    /// as selected.
    /// </summary>
    static void SelectPlayerVehicle(StoreButton button) {
        PlayerPrefs.SetInt(PlayerVehicleKey, (int)button.PlayerVehicle);
        StoreButton.Instance.UnselectAll();
        button.IsSelected = true;
    }

#region in-app purchases
    /// <summary>
    /// The completion callback ignores the product id it receives and always adds
    /// UpgradeEverythingBottlesQuantity.
    /// </summary>
    void BuyBottles(string prod_id) {
        InAppStore.PurchaseProduct(prod_id, productId => AddBottlesToTotalBottlesCount(UpgradeEverythingBottlesQuantity));
    }
#endregion

    /// <summary>
    /// Crediting is handed to StatsController.Instance.BuyBottleOnStore.
    /// </summary>
    static void AddBottlesToTotalBottlesCount(int addBottleCount) {
        StatsController.Instance.BuyBottleOnStore(addBottleCount);
    }
}
