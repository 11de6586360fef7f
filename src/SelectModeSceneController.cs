/*
 * Switches which of six MenuScreen pages is active, tracks the current one in CurrentType, and
 * exposes itself through the static Instance. Awake hides every page, and Start shows the main
 * menu unless UIController.GameRunning is set. SetUiType hides the old page and shows the new one,
 * first copying cloud positions across so the clouds carry on from where they were on the previous
 * page.
 */
using UnityEngine;

public class SelectModeSceneController : MonoBehaviour
{
    #region UI types

    /// <summary>
    /// None maps to no menu; GetMenu returns null for it.
    /// </summary>
    public enum UIType
    {
        MainMenu,
        OptionsMenu,
        StatsMenu,
        StoreMenu,
        BottlesMenu,
        LocationMenu,
        None = 10
    }

    #endregion

    #region Public variables

    public MenuScreen mainMenu;
    public MenuScreen optionsMenu;
    public MenuScreen statsMenu;
    public MenuScreen storeMenu;
    public MenuScreen bottlesMenu;
    public MenuScreen locationMenu;
    #endregion

    /// <summary>
    /// Assigned in Awake; the last instance to wake is the one kept.
    /// </summary>
    public static SelectModeSceneController Instance;

    /// <summary>
    /// Holds MainMenu, the enum's zero value, until SetUiType assigns another.
    /// </summary>
    public UIType CurrentType { get; private set; }

    #region Private methods

    /// <summary>
    /// Gets the menu related to UIType
    /// </summary>
    /// <param name="type">UIType</param>
    /// <returns>Related Group</returns>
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
        }
        return null;
    }

    /// <summary>
    /// Sets visibility of related UI to UIType
    /// </summary>
    /// <param name="type">UIType</param>
    /// <param name="visible">True is visible</param>
    private void SetMenuVisibility(UIType type, bool visible)
    {
        // Activation is applied recursively to all children of the menu's GameObject.
        var go = GetMenu(type).gameObject;
        if (go != null)
            go.SetActiveRecursively(visible);
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Hides UI related to type
    /// </summary>
    /// <param name="type">UIType</param>
    public void HideMenu(UIType type)
    {
        SetMenuVisibility(type, false);
    }

    /// <summary>
    /// Shows UI related to type
    /// </summary>
    /// <param name="type">UIType</param>
    private void ShowMenu(UIType type)
    {
        SetMenuVisibility(type, true);
        // Resets the cloud timer, so time spent hidden does not move the clouds at once.
        GetMenu(type).ResetCloudsDeltaTime();
    }

    public void SetUiType(UIType type)
    {
        // Cloud positions are copied index by index, so the previous menu needs at least as many
        // clouds as the new one.
        var previousMenu = GetMenu(CurrentType);
        var newMenu = GetMenu(type);
        if (previousMenu != null && newMenu != null)
        {
            for (int i = 0; i != newMenu.clouds.Count; i++)
            {
                // startingPos is also set, so after wrapping the cloud returns at the height it
                // had on the previous menu.
                newMenu.clouds[i].startingPos = previousMenu.clouds[i].pos;
                newMenu.clouds[i].pos = previousMenu.clouds[i].pos;
            }
        }

        // Hiding before showing means a call with the current type leaves that menu visible.
        HideMenu(CurrentType);
        ShowMenu(type);
        CurrentType = type;
    }

    #endregion

    #region Unity events

    private void Awake()
    {
        Instance = this;
        // GameRunning is cleared here, before Start checks it.
        UIController.GameRunning = false;
        HideMenu(UIType.MainMenu);
        HideMenu(UIType.OptionsMenu);
        HideMenu(UIType.StatsMenu);
        HideMenu(UIType.StoreMenu);
        HideMenu(UIType.BottlesMenu);
        HideMenu(UIType.LocationMenu);
    }

    private void Start()
    {
        if (!UIController.GameRunning)
        {
            ShowMenu(SelectModeSceneController.UIType.MainMenu);
        }
    }

    private void Update()
    {
        
    }

    #endregion
}
