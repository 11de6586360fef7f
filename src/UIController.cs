/*
 * Runs the in-game IMGUI layer. SetUiType swaps which menu root is active, and OnGUI draws the
 * in-game HUD or the death screen to match CurrentType. The pause menu is drawn instead through a
 * callback registered on the paused menu's MenuScreen. Every frame, Update refreshes the alcohol
 * bar from either the player's active PowerUp or the survival alcohol level. Buttons call
 * GameController for pause, resume and resets, and the share buttons chain a SocialShare login
 * into a post of the current score.
 */
using System;
using UnityEngine;
using DgLib;

public class UIController : MonoBehaviour
{
    /// <summary>
    /// None is pinned to 10 and the others take 0 to 2, so a fresh CurrentType starts as InGame.
    /// </summary>
    public enum UIType
    {
        InGame,
        Pause,
        DeathScreen,
        None = 10
    }

    [Serializable]
    public class ProgressBar
    {
        public Vector3 position = Vector3.zero;
        public float width = 0.0f;
        public GUITexture background;
        public GUITexture foreground;

        private float progress = 0.0f;
        public float Progress
        {
            get { return progress;  }
            // Scales the background to width and the foreground to width*progress. It then shifts
            // the foreground so its left edge stays at position.x - width/2. With width 0.4 and
            // progress 0.5, the foreground is 0.2 wide and centred at position.x - 0.1, spanning
            // position.x - 0.2 to position.x. The foreground's z is set one above position.z.
            set
            {
                progress = value;
                background.transform.localScale = new Vector3(width, background.transform.localScale.y, background.transform.localScale.z);
                foreground.transform.localPosition = new Vector3(position.x, position.y, position.z + 1);
                foreground.transform.localPosition = new Vector3(position.x + (width * progress / 2 - width / 2), position.y, position.z + 1);


                foreground.transform.localScale = new Vector3(width * progress, foreground.transform.localScale.y, foreground.transform.localScale.z);
            }
        }

        /// <summary>
        /// Shows or hides both textures together. UpdateAlcoholBar calls Show and Hide only outside
        /// survival mode.
        /// </summary>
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


    #region Fields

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

    public ProgressBar alcoholBar;

    public Transform inGameMenu;
    public Transform pausedMenu;
    public Transform deathScreenMenu;
    public Transform NoneMenu;

    public static bool GameRunning;

    /// <summary>
    /// Set in Awake. The static share helpers post through it, so they need a live controller.
    /// </summary>
    public static UIController Instance;

    private static bool isInitialized = false;
    #region Pause Menu
    public Rect pauseMenuRightTextRect;
    public Rect pauseMenuLeftTextRect;
    public float pauseMenuTextPadding;
    #endregion


    #region DeathScreen
    public Rect deathScreenTextRect;
    public Font deathScreenTextFont;
    public Font Rightfont;
    public Rect deathScreenScoreRect;
    public Font deathScreenScoreFont;
    public Rect deathScreenRightTextRect;
    public Rect deathScreenLeftTextRect;
    public float deathScreenTextPadding;
    #endregion

    #region Pause-DeathScreen
    public float buttonsPaddingY;
    public Vector2 buttonsSize;
    public Vector2 pauseButtonsPos;
    #endregion
    #endregion

    #region Properties
    /// <summary>
    /// Defaults to zero, which is InGame, so OnGUI draws the HUD before any SetUiType call.
    /// </summary>
    public UIType CurrentType { get; private set; }


    #endregion
    #region Methods
    #region Menu
    /// <summary>
    /// Maps a state to its menu root. Any value outside the four named ones yields null.
    /// </summary>
    Transform GetMenu(UIType type)
    {
        switch (type)
        {
            case UIType.InGame:
                return inGameMenu;
            case UIType.Pause:
                return pausedMenu;
            case UIType.DeathScreen:
                return deathScreenMenu;
            case UIType.None:
                return NoneMenu;
            default:
                return null;
        }
    }


    /// <summary>
    /// A null root is skipped. SetActiveRecursively switches the root and all of its children.
    /// </summary>
    void SetMenuVisibility(UIType type , bool visible)
    {
        var menu = GetMenu(type);
        if (menu != null)
        {
            menu.gameObject.SetActiveRecursively(visible);
        }
    }

    void HideMenu(UIType type)
    {
        SetMenuVisibility(type , false);
    }
    void ShowMenu(UIType type)
    {
        SetMenuVisibility(type , true);
    }

    /// <summary>
    /// Hides the current root before showing the new one, so passing the current type leaves that
    /// root visible rather than hidden.
    /// </summary>
    public void SetUiType(UIType type)
    {
        HideMenu(CurrentType);
        ShowMenu(type);
        CurrentType = type;
    }
    #endregion
    #region UnityMethods

    /// <summary>
    /// Registers DrawPauseMenu so the paused MenuScreen draws the pause contents. It then hides the
    /// in-game, pause and death roots; the None root is left as it is.
    /// </summary>
    void Awake()
    {
        GameRunning = true;
        Instance = this;
        pausedMenu.GetComponent<MenuScreen>().OnNonScrollViewGUI += DrawPauseMenu;

        HideMenu(UIType.InGame);
        HideMenu(UIType.Pause);
        HideMenu(UIType.DeathScreen);
    }
    void Start()
    {
        // Assigning Progress runs the setter, which lays out both textures at an empty fill before
        // the first frame.
        alcoholBar.Progress = 0.0f;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Update()
    {
        UpdateAlcoholBar();
    }

    /// <summary>
    /// Outside survival, the bar shows the time left on the player's PowerUp as 1 - Progress, and
    /// it is hidden when there is no PowerUp. In survival it shows Alcohol over 100 without calling
    /// Show, so visibility stays as last set.
    /// </summary>
    void UpdateAlcoholBar()
    {
        if (!GameController.IsSurvival)
        {
            var powerUp = PersonController.Instance.GetComponent<PowerUp>();
            if (powerUp != null)
            {
                alcoholBar.Show();
                alcoholBar.Progress = 1 - powerUp.Progress;
            }
            else
            {
                alcoholBar.Hide();
            }
        }
        else
        {
            alcoholBar.Progress = PersonController.Instance.Alcohol / 100;
        }
    }

    void OnGUI()
    {
        // Pause draws nothing here because MenuScreen invokes DrawPauseMenu. None also draws
        // nothing.
        GUI.depth = 1;
        switch (CurrentType)
        {
            case UIType.InGame:
                {
                    DrawInGameMenu();
                }
                break;
            case UIType.Pause:
                {
                }
                break;
            case UIType.DeathScreen:
                {
                    DrawDeathScreenMenu();
                }
                break;
        }
    }

    /// <summary>
    /// Draws the death screen: two buttons, a fixed message, the score, three stat rows and the
    /// share buttons. It ends with GUI.skin set to inGameSkin.
    /// </summary>
    void DrawDeathScreenMenu()
    {
        GUI.skin = menuSkin;
        // Every branch sets 25 except Screen.height of 2000 or more, which sets 50; for example,
        // 1500 reaches the final else and gets 25. The sizes are written into the skin's own
        // button and label styles, so they persist for later uses of that skin.
        if (Screen.height <= 520)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            GUI.skin.button.fontSize = 50;
            GUI.skin.label.fontSize = 50;
        }
        else
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        // Buttons start 15 units below pauseButtonsPos.y and step down by buttonsPaddingY. Play
        // again passes 1 to Reset and Main Menu passes 0.
        var counter = 15.0f;
        GUI.backgroundColor = Color.white;
        // ButtonSound serves as a button whose true result triggers the action.
        if (AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + counter, buttonsSize.x, buttonsSize.y), "Play again"))
        {
            GameController.Instance.Reset(1);
        }
        counter += buttonsPaddingY;

        GUI.backgroundColor = Color.white;
        if (AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + counter, buttonsSize.x, buttonsSize.y), "Main Menu"))
        {
            GameController.Instance.Reset(0);
        }
        GUIStyle middleTextStyle = new GUIStyle();
        if (Screen.height <= 520)
        {
            middleTextStyle.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            middleTextStyle.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            middleTextStyle.fontSize = 50;
        }
        else
        {
            middleTextStyle.fontSize = 25;
        }
        middleTextStyle.font = deathScreenTextFont;
        middleTextStyle.alignment = TextAnchor.MiddleCenter;
        middleTextStyle.normal.textColor = Color.white;
        GUI.Label(Tools.ScaleRect(deathScreenTextRect), "You can do much better!", middleTextStyle);
        GUIStyle scoreTextStyle = new GUIStyle();
        scoreTextStyle.font = deathScreenScoreFont;
        if (Screen.height <= 520)
        {
            scoreTextStyle.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            scoreTextStyle.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            scoreTextStyle.fontSize = 50;
        }
        else
        {
            scoreTextStyle.fontSize = 25;
        }
        scoreTextStyle.alignment = TextAnchor.MiddleCenter;
        scoreTextStyle.normal.textColor = Color.white;
        // N0 groups thousands with no decimals, so 12345 shows as 12,345 under an English culture.
        GUI.Label(Tools.ScaleRect(deathScreenScoreRect), String.Format("{0:N0}", StatsController.Instance.Score), scoreTextStyle);
        GUIStyle leftTextStyle = new GUIStyle();
        leftTextStyle.font = menuSkin.font;
        if (Screen.height <= 520)
        {
            leftTextStyle.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            leftTextStyle.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            leftTextStyle.fontSize = 50;
        }
        else
        {
            leftTextStyle.fontSize = 25;
        }
        leftTextStyle.alignment = TextAnchor.MiddleRight;
        leftTextStyle.normal.textColor = Color.white;

        GUIStyle rightTextStyle = new GUIStyle();
        rightTextStyle.font = Rightfont;
        if (Screen.height <= 520)
        {
            rightTextStyle.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            rightTextStyle.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            rightTextStyle.fontSize = 50;
        }
        else
        {
            rightTextStyle.fontSize = 25;
        }
        rightTextStyle.alignment = TextAnchor.MiddleLeft;
        rightTextStyle.normal.textColor = Color.white;
        // Stat rows restart at offset 0 and step down by deathScreenTextPadding. Labels
        // right-align in the left rect and values left-align in the right rect, so the two columns
        // meet at the gap.
        counter = 0.0f;
        GUI.Label(Tools.ScaledRect(deathScreenLeftTextRect.x, deathScreenLeftTextRect.y + counter, deathScreenLeftTextRect.width, deathScreenLeftTextRect.height), string.Format("{0}", "Distance:"), leftTextStyle);
        GUI.Label(Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + counter, deathScreenRightTextRect.width, deathScreenRightTextRect.height), String.Format("{0} m", StatsController.Instance.Distance), rightTextStyle);
        counter += deathScreenTextPadding;
        GUI.Label(Tools.ScaledRect(deathScreenLeftTextRect.x, deathScreenLeftTextRect.y + counter, deathScreenLeftTextRect.width, deathScreenLeftTextRect.height), string.Format("{0}", "coins:"), leftTextStyle);
        GUI.Label(Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + counter, deathScreenRightTextRect.width, deathScreenRightTextRect.height), String.Format("{0}", StatsController.Instance.BottlesCount), rightTextStyle);
        counter += deathScreenTextPadding;
        GUI.Label(Tools.ScaledRect(deathScreenLeftTextRect.x, deathScreenLeftTextRect.y + counter, deathScreenLeftTextRect.width, deathScreenLeftTextRect.height), string.Format("{0}", "Multiplier:"), leftTextStyle);
        GUI.Label(Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + counter, deathScreenRightTextRect.width, deathScreenRightTextRect.height), String.Format("{0} x", StatsController.Instance.Multiplier), rightTextStyle);
        // Restores inGameSkin, with the same size rule, so the share buttons are drawn with that
        // skin.
        GUI.skin = inGameSkin;
        if (Screen.height <= 520)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            GUI.skin.button.fontSize = 50;
            GUI.skin.label.fontSize = 50;
        }
        else
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        DrawSocialButtons();
    }

    #region Death

    public Rect deathScreenTwitterRect;
    public Rect deathScreenFacebookRect;
    public Texture2D deathScreenTwitterButton;
    public Texture2D deathScreenFacebookButton;
    public GameObject StoreMenu;

    /// <summary>
    /// Each share button starts a SocialShare login for its network. The post follows in the login
    /// callback.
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
    #endregion

    /// <summary>
    /// MenuScreen calls this with handleTap saying whether clicks should act. The buttons are drawn
    /// either way, but actions fire only when handleTap is true.
    /// </summary>
    void DrawPauseMenu(bool handleTap)
    {
        GUI.skin = menuSkin;
        if (Screen.height <= 520)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            GUI.skin.button.fontSize = 50;
            GUI.skin.label.fontSize = 50;
        }
        else
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }

        // Copies the skin's button style so that changing the active text colour does not alter
        // menuSkin. The pressed text turns dark red only when handleTap is true.
        var pressedButton = new GUIStyle(GUI.skin.button) { active = { textColor = handleTap ? new Color(0.2f, 0, 0) : Color.white } };

        float counter = 0.0f;
        if (AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + counter, buttonsSize.x, buttonsSize.y), "Resume", pressedButton) && handleTap)
        {
            GameController.Resume();
        }
        counter += buttonsPaddingY;
        if (AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + counter, buttonsSize.x, buttonsSize.y), "New Game", pressedButton) && handleTap)
        {
            // New Game and Main Menu ask for confirmation first. Only the Yes callback calls
            // Reset, passing 1 and 0 respectively.
            pausedMenu.GetComponent<MenuScreen>().ShowDialog("Wise Decision?", "Are you sure you want to start a new game?\nYour progress would be lost." , MenuScreen.DialogInfo.DialogButtonsType.YesNo, () => { GameController.Instance.Reset(1); }, null,null);
        }
        counter += buttonsPaddingY;
        if (AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + counter, buttonsSize.x, buttonsSize.y), "Main Menu", pressedButton) && handleTap)
        {

            pausedMenu.GetComponent<MenuScreen>().ShowDialog("Wise Decision?", "Are you sure you want to return to menu?\nYour progress would be lost.", MenuScreen.DialogInfo.DialogButtonsType.YesNo, () => { GameController.Instance.Reset(0); }, null, null);
        }
        GUIStyle leftTextStyle = new GUIStyle() { font = menuSkin.font, alignment = TextAnchor.MiddleRight, normal = { textColor = new Color(1f, 1f, 1f) } };
        // The right-hand font is loaded from Resources by name on every call. The left-hand style
        // uses menuSkin's font.
        GUIStyle rightTextStyle = new GUIStyle() { font = Resources.Load("Mido-score") as Font,alignment = TextAnchor.MiddleLeft, normal = { textColor = Color.white } };
        if (Screen.height <= 520)
        {
            rightTextStyle.fontSize = 25;
            leftTextStyle.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            rightTextStyle.fontSize = 25;
            leftTextStyle.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            rightTextStyle.fontSize = 50;
            leftTextStyle.fontSize = 50;
        }
        else
        {
            rightTextStyle.fontSize = 25;
            leftTextStyle.fontSize = 25;
        }

        // Four stat rows, with Score first, each placed pauseMenuTextPadding below the previous
        // one.
        counter = 0;
        GUI.Label(Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + counter, pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height), string.Format("{0}", "Score:"), leftTextStyle);
        GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + counter, pauseMenuRightTextRect.width, pauseMenuRightTextRect.height), String.Format("{0:N0}", StatsController.Instance.Score), rightTextStyle);
        counter += pauseMenuTextPadding;
        GUI.Label(Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + counter, pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height), string.Format("{0}", "Distance:"), leftTextStyle);
        GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + counter, pauseMenuRightTextRect.width, pauseMenuRightTextRect.height), String.Format("{0} m", StatsController.Instance.Distance), rightTextStyle);
        counter += pauseMenuTextPadding;
        GUI.Label(Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + counter, pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height), string.Format("{0}", "coins:"), leftTextStyle);
        GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + counter, pauseMenuRightTextRect.width, pauseMenuRightTextRect.height), String.Format("{0}", StatsController.Instance.BottlesCount), rightTextStyle);
        counter += pauseMenuTextPadding;
        GUI.Label(Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + counter, pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height), string.Format("{0}", "Multiplier:"), leftTextStyle);
        GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + counter, pauseMenuRightTextRect.width, pauseMenuRightTextRect.height), String.Format("{0} x", StatsController.Instance.Multiplier), rightTextStyle);
    }

    /// <summary>
    /// Draws the pause button and one icon. Outside survival, the icon matches the player's PowerUp
    /// type, and no icon is drawn without a PowerUp. In survival the bottle icon is always drawn.
    /// Icon clicks are ignored, so the icons only display state.
    /// </summary>
    void DrawInGameMenu()
    {
        GUI.skin = inGameSkin;
        if (Screen.height <= 520)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            GUI.skin.button.fontSize = 50;
            GUI.skin.label.fontSize = 50;
        }
        else
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        if (AudioController.ButtonSound(Tools.ScaleRect(pauseButtonRect, true), pauseButton))
        {
            GameController.Pause();
        }
        if (!GameController.IsSurvival)
        {
            var powerUp = PersonController.Instance.GetComponent<PowerUp>();
            if (powerUp != null)
            {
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
                }
            }
        }
        else
        {
            AudioController.ButtonSound(Tools.ScaledRect(bottleIconRect.x, bottleIconRect.y, bottleIconRect.width, bottleIconRect.height), bottleIcon);
        }
    }


    void FacebookShareOnClicked()
    {
        SocialShare.Login("Facebook", OnFacebookLogin);
    }

    void TwitterShareOnClicked()
    {
        SocialShare.Login("Twitter", OnTwitterLogin);
    }

    /// <summary>
    /// Built at call time, so the message carries the score at the moment of posting.
    /// </summary>
    static string ShareMessage
    {
        get { return String.Format("I scored {0:N0} points! Can you beat me?", StatsController.Instance.Score); }
    }

    #region Facebook

    static void OnFacebookLogin()
    {
        FacebookShowPostMessageDialog();
    }

    /// <summary>
    /// Static so that the login callback can call it. Instance supplies the sent callback, which
    /// has an empty body.
    /// </summary>
    public static void FacebookShowPostMessageDialog()
    {
        SocialShare.Post("Facebook", ShareMessage, Instance.OnFacebookMessageSent);
    }

    void OnFacebookMessageSent(string url)
    {
    }
    #endregion

    #region Twitter

    static void OnTwitterLogin()
    {
        TwitterComposeTweet();
    }

    public static void TwitterComposeTweet()
    {
        // The lambda drops the returned url because OnTwitterMessageSent takes no argument.
        SocialShare.Post("Twitter", ShareMessage, url => Instance.OnTwitterMessageSent());
    }

    public void OnTwitterMessageSent()
    {
    }

    #endregion
    #endregion
    #endregion
}
