/*
 * Options page that edits music and sound volume and the tutorial flag. Start copies the saved
 * settings into fields. OnGUI draws a Back button and, through DisplayContent, two sliders and a
 * tutorial toggle that change only those fields. Pressing Back writes the fields to PlayerPrefs
 * and AudioController, saves the volumes, and asks SelectModeSceneController to show the main
 * menu. Until then, edits exist only in this component.
 */
using UnityEngine;

public class OptionsController : MonoBehaviour
{
    #region GUI Things

    public GUISkin menuSkin;
    public GUISkin optionsMenuSkin;
    public Vector2 optionsPos;
    public Vector2 optionsPadding;
    
    /// <summary>
    /// Slider thumb height in scaled units; the thumb is 2 units wider than it is tall.
    /// </summary>
    public float sliderThumbSize;

    public Rect backButtonRect;

    #endregion
    /// <summary>
    /// Working copies changed by the sliders and committed only when Back is pressed.
    /// </summary>
    private float audioVolume, musicVolume;
    private bool tutorial;
    /// <summary>
    /// Stored under Camera as 1 for true and 0 for false.
    /// </summary>
    private bool firstPersonCamera;

    #region Purcases ID
    private static string UpgradeEverythingInAppPurchaseId = "com.mazerunner.7500";
    private static string UpgradeEverythingInAppPurchaseId1 = "com.mazerunner.45000";
    private static string UpgradeEverythingInAppPurchaseId2 = "com.mazerunner.180000";
    private static string UpgradeEverythingInAppPurchaseId3 = "com.mazerunner.500000";
    private static string UpgradeEverythingInAppPurchaseId4 = "com.mazerunner.1200000";

    private static string RemoveAddsID = "com.mazerunner.removeadds";

    /// <summary>
    /// The remove-ads id comes first, followed by the five upgrade ids in declaration order.
    /// </summary>
    private static string[] InAppPurchaseIds = new string[] {
        RemoveAddsID,
        UpgradeEverythingInAppPurchaseId, UpgradeEverythingInAppPurchaseId1, UpgradeEverythingInAppPurchaseId2, UpgradeEverythingInAppPurchaseId3, UpgradeEverythingInAppPurchaseId4
    };
    #endregion

    void Start()
    {
        // Tutorial defaults to on (1) when it was never saved; Camera defaults to 0, which reads
        // as false.
        tutorial = PlayerPrefs.GetInt("Tutorial", 1) == 1;
        firstPersonCamera = PlayerPrefs.GetInt("Camera", 0) == 1;
        // The volumes are read after AudioController.LoadVolumes, so the sliders start from the
        // loaded values.
        AudioController.LoadVolumes();
        audioVolume = AudioController.SoundVolume;
        musicVolume = AudioController.MusicVolume;
    }

    void Update()
    {
    }

    void OnGUI()
    {
        GUI.skin = menuSkin;
        // The button font size is 25 on screens under 2000 pixels tall and 50 from 2000 up.
        if (Screen.height <= 520)
        {
            GUI.skin.button.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            GUI.skin.button.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            GUI.skin.button.fontSize = 50;
        }
        else {
            GUI.skin.button.fontSize = 25;
        }

        // Values are set on AudioController before SaveVolumes, so the edited volumes are what
        // gets saved. The menu switch happens after the preferences are written.
        if (AudioController.ButtonSound(Tools.ScaleRect(backButtonRect), "Back"))
        {
            PlayerPrefs.SetInt("Tutorial", tutorial ? 1 : 0);
            PlayerPrefs.SetInt("Camera", firstPersonCamera ? 1 : 0);
            AudioController.SoundVolume = audioVolume;
            AudioController.MusicVolume = musicVolume;
            AudioController.SaveVolumes();
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
            var dictionary = new System.Collections.Generic.Dictionary<string, string>();
            dictionary.Add("Tutorial", tutorial ? "On" : "Off");
            dictionary.Add("Camera", firstPersonCamera ? "1stPerson" : "3rdPerson");
            dictionary.Add("SoundVolume", audioVolume.ToString());
            dictionary.Add("MusicVolume", musicVolume.ToString());
        }

        // The content is drawn after the Back button in the same pass.
        DisplayContent();
    }

    private void DisplayContent()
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
        else {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }

        var rightStyle = new GUIStyle();
        rightStyle.font = menuSkin.font;
        // Row labels are right-aligned, so they end at their rect's right edge, left of the
        // controls.
        rightStyle.alignment = TextAnchor.UpperRight;
        rightStyle.normal.textColor = Color.white;
        var leftStyle = new GUIStyle();
        leftStyle.font = menuSkin.font;
        leftStyle.alignment = TextAnchor.UpperLeft;
        leftStyle.normal.textColor = new Color(1f, 1f, 1f);

        if (Screen.height <= 520)
        {
            rightStyle.fontSize = 25;
            leftStyle.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            leftStyle.fontSize = 25;
            rightStyle.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            leftStyle.fontSize = 50;
            rightStyle.fontSize = 50;
        }
        else {
            leftStyle.fontSize = 25;
            rightStyle.fontSize = 25;
        }
        

        // Example: sliderThumbSize 20 gives a thumb of ScaleScalar(22) by ScaleScalar(20) and a
        // top padding of -ceil(ScaleScalar(4)).
        GUI.skin.horizontalSliderThumb.fixedWidth = Tools.ScaleScalar(sliderThumbSize + 2);
        GUI.skin.horizontalSliderThumb.fixedHeight = Tools.ScaleScalar(sliderThumbSize);
        // Negative top padding raises the slider track by a fifth of the thumb size, rounded up.
        GUI.skin.horizontalSlider.padding = new RectOffset(0, 0, -Mathf.CeilToInt(Tools.ScaleScalar(sliderThumbSize / 5)), 0);
        
        float deltaY = 0;

        // Volumes
        GUI.Label(Tools.ScaledRect(optionsPos.x - optionsPadding.x, optionsPos.y + deltaY, 200, 50), "Music", rightStyle);
        // Rows step down by optionsPadding.y: Music at optionsPos.y, then Sound, then Tutorial.
        // Labels sit at x minus optionsPadding.x and controls at x plus optionsPadding.x, 2 units
        // lower. Slider values run from 0 to 1.
        musicVolume = GUI.HorizontalSlider(Tools.ScaledRect(optionsPos.x + optionsPadding.x, optionsPos.y + deltaY + 2, 135, 12), musicVolume, 0f, 1f);
        deltaY += optionsPadding.y;
        GUI.Label(Tools.ScaledRect(optionsPos.x - optionsPadding.x, optionsPos.y + deltaY, 200, 50), "Sound", rightStyle);
        audioVolume = GUI.HorizontalSlider(Tools.ScaledRect(optionsPos.x + optionsPadding.x, optionsPos.y + deltaY + 2, 135, 12), audioVolume, 0f, 1f);
        deltaY += optionsPadding.y;

        GUI.Label(Tools.ScaledRect(optionsPos.x - optionsPadding.x, optionsPos.y + deltaY, 200, 50), "Tutorial", rightStyle);
        // The toggle uses optionsMenuSkin, so its font sizes are set on that skin before the
        // button is drawn.
        GUI.skin = optionsMenuSkin;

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
        else {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }

        // The caption shows the current state. A click only flips the field; it is saved when Back
        // is pressed.
        if (AudioController.ButtonSound(
            Tools.ScaledRect(
                optionsPos.x + optionsPadding.x - 35,
                optionsPos.y + deltaY - 10,
                60,
                35)
             ,
            tutorial ? "On" : "Off"
         ))
        {
            tutorial = !tutorial;
        }
        deltaY += optionsPadding.y;

        GUI.skin = menuSkin;
        GUI.skin = optionsMenuSkin;

        // Leaves optionsMenuSkin as GUI.skin at the end of the pass; OnGUI sets menuSkin again
        // first thing on the next pass.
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
        else {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;
        }
    }

    
    
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
}
