/*
 * Draws the statistics screen with Unity's immediate-mode GUI. A "Single Fly" header sits over
 * best-run values and an "All Time" header sits over cumulative values. All values are read from
 * StatsController.Instance on each OnGUI call and laid out by MenuScreen.DisplayListPair. A Back
 * button switches the scene controller to the main menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatsMenuController : MonoBehaviour {

    public GUISkin menuSkin;
    public GUISkin inGameSkin;

    public Rect singleHeaderRect;
    public Rect singleTextRect;
    public Vector2 singleTextPadding;

    public Rect totalHeaderRect;
    public Rect totalTextRect;
    public Vector2 totalTextPadding;

    public Rect buttonBackRect;

    void Start() {

    }
    
    void Update() {

    }

    /// <summary>
    /// Header size picked in OnGUI from the screen height and copied into the header style. It is
    /// assigned on every OnGUI call before it is read.
    /// </summary>
    int headerFontSize;

    void OnGUI() {
        GUI.skin = menuSkin;



        // Font size follows the screen height: 50 only when the height is 2000 or more, otherwise
        // 25. For example, 2160 gives 50, while 1600 falls to the final branch and gives 25.
        // GUI.skin was just set to menuSkin, so these writes change menuSkin's own button and
        // label styles.
        if (Screen.height <= 520) {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
            headerFontSize = 25;
        } else if (Screen.height <= 1200) {
            headerFontSize = 25;
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        } else if (Screen.height >= 2000) {
            headerFontSize = 50;
            GUI.skin.button.fontSize = 50;
            GUI.skin.label.fontSize = 50;
        } else {
            headerFontSize = 25;
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
        // Built anew on each call from the menu font and the size chosen above, with centred white
        // text.
        GUIStyle customGUIStyle = new GUIStyle() {
            font = menuSkin.font,
            fontSize = headerFontSize,
            alignment = TextAnchor.MiddleCenter,
            normal =
                {
                    textColor = new Color(1f, 1f, 1f),
                }
        };

        GUI.Label(Tools.ScaleRect(singleHeaderRect), "Single Fly", customGUIStyle);

        // HighestScore uses N0 grouping, so 12345 shows as 12,345 under a culture with comma
        // separators. LongestFly gets a metre suffix.
        Dictionary<string, string> singleData = new Dictionary<string, string> {
            { "Highest Score:", string.Format("{0:N0}", StatsController.Instance.HighestScore) },
            { "Longest Fly:", string.Format("{0} m", StatsController.Instance.LongestFly) },
            { "Max coins:", string.Format("{0}", StatsController.Instance.MaxBottles) }
        };

        MenuScreen.DisplayListPair(singleData, menuSkin, inGameSkin.font, menuSkin.font, singleTextRect, singleTextPadding);

        GUI.Label(Tools.ScaleRect(totalHeaderRect), "All Time", customGUIStyle);

        Dictionary<string, string> totalData = new Dictionary<string, string> {
                {"Total Games:", string.Format("{0}", StatsController.Instance.TotalGames)},
                {"Total Distance:", string.Format("{0:N0}", StatsController.Instance.TotalDistance)},
                {"Total coins:", string.Format("{0:N0}", StatsController.Instance.TotalBottles)}
            };

        // Sizes are written again before the second list, using the same height thresholds as
        // above.
        if (Screen.height <= 520) {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        } else if (Screen.height <= 1200) {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        } else if (Screen.height >= 2000) {
            GUI.skin.button.fontSize = 50;
            GUI.skin.label.fontSize = 50;
        } else {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }

        MenuScreen.DisplayListPair(totalData,menuSkin, inGameSkin.font, menuSkin.font, totalTextRect, totalTextPadding);

        // Back switches the scene controller to the main menu UI.
        if (AudioController.ButtonSound(Tools.ScaleRect(buttonBackRect), "Back")) {
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
        }
    }
}
