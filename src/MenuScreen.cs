/*
 * Builds and runs one animated menu page in Unity's legacy GUI. At start it creates a header text,
 * a full-screen background and cloud textures, and each frame it moves the clouds by elapsed
 * wall-clock time. Each OnGUI pass can draw a modal dialog, then raises OnNonScrollViewGUI and
 * OnScrollViewGUI so other components draw their content, wrapping the second in a touch-driven,
 * smoothed scroll view, and can draw a bobbing store arrow. Subscribers get a flag saying whether
 * a tap should be acted on, which is false while a dialog is open or after a drag. The public
 * ShowDialog opens a dialog, and its button events close it again.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

public class MenuScreen : MonoBehaviour
{

    /// <summary>
    /// One drifting cloud. Image, speed and startingPos come from the Inspector; guiTexture and pos
    /// are filled in by Start and then advanced by DrawClouds.
    /// </summary>
    [System.Serializable]
    public class MenuCloud
    {
        public Texture2D image;
        /// <summary>
        /// Horizontal speed in viewport widths per second, since DrawClouds adds speed times
        /// elapsed seconds to pos.x, where 0 to 1 spans the screen.
        /// </summary>
        public float speed;
        /// <summary>
        /// Viewport position where the cloud starts. Its y is also the height at which the cloud
        /// re-enters after wrapping, and SetUiType overwrites it with the previous menu's current
        /// position.
        /// </summary>
        public Vector2 startingPos;
        [HideInInspector]
        public GUITexture guiTexture;
        /// <summary>
        /// Current viewport position, advanced every frame by DrawClouds.
        /// </summary>
        [HideInInspector]
        public Vector2 pos;
    }
    /// <summary>
    /// Header text, and the viewport position at which Start places it.
    /// </summary>
    [System.Serializable]
    public class MenuText
    {
        public Font font;
        public Vector2 position;
        public string text;
    }

    #region Dialog

    /// <summary>
    /// Skins, rects and textures for the modal dialog. Start fills them in, and ShowDialog passes
    /// the same object to each DialogInfo. The rects go through Tools.ScaleRect or Tools.ScaledRect
    /// before drawing.
    /// </summary>
    [System.Serializable]
    public class DialogParams
    {
        public GUISkin MenuSkin;
        public GUISkin InGameMenu;
        public Font MessageFont;
        public Rect LabelRect;
        public Rect MessageRect;
        public Rect ButtonsRect;
        public Rect FrameRect;
        public Texture2D Background;
        public Texture2D Frame;
    }

    /// <summary>
    /// Serves two purposes. It is the drag distance, in Tools.ScaleScalar units, beyond which a
    /// lifted touch no longer counts as a tap. It is also the store arrow's size and bounce range.
    /// </summary>
    private const float MoveDelta = 100f;

    /// <summary>
    /// Content and callbacks of the dialog that is open.
    /// </summary>
    [System.Serializable]
    public class DialogInfo
    {
        public delegate void DialogEventHandler();

        #region Public properties

        public string Label;
        public string Message;
        public DialogButtonsType ButtonsType;
        
        public enum DialogButtonsType
        {
            YesNo,
            Ok
        }
        public DialogParams Params;

        #endregion

        #region Public events

        public event DialogEventHandler OnYes;
        public event DialogEventHandler OnNo;
        public event DialogEventHandler OnOk;

        #endregion

        #region Public methods

        /// <summary>
        /// Each ...Clicked method raises its event only when it has subscribers. Dialogs opened
        /// through ShowDialog subscribe a closing handler to all three events.
        /// </summary>
        public void YesClicked()
        {
            if (OnYes != null)
            {
                OnYes();
            }
        }

        public void NoClicked()
        {
            if (OnNo != null)
            {
                OnNo();
            }
        }

        public void OkClicked()
        {
            if (OnOk != null)
            {
                OnOk();
            }
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Layout for DisplayButtonsSeries. labelRect places the heading, labelBottomPadding is the
    /// first button's offset, buttonsPadding.height is the step between buttons, and
    /// labelTopPadding is added to the returned height.
    /// </summary>
    [System.Serializable]
    public class ButtonsSeriesInfo {
        public Rect labelRect;
        public float labelBottomPadding;
        public float labelTopPadding;
        public Rect buttonsPadding;
    }

    /// <summary>
    /// handleTap is true when the current touch should count as a press on menu items.
    /// </summary>
    public delegate void MenuScreenEventHandler(bool handleTap);

    public GUISkin menuSkin;
    public Texture2D background;
    public List<MenuCloud> clouds;
    /// <summary>
    /// Multiplies the cloud image's pixel size to give its viewport scale in Start.
    /// </summary>
    public float cloudsSize;
    public MenuText header;
    /// <summary>
    /// Given in units that Tools.ScaledRect converts. scrollHeight is the height of the content
    /// inside it.
    /// </summary>
    public Rect scrollViewRect;
    public float scrollHeight;
    public Texture storeArrow;

    /// <summary>
    /// Raised inside the scroll view on each OnGUI pass. With no subscribers, no scroll view is
    /// drawn and touches do not scroll.
    /// </summary>
    public event MenuScreenEventHandler OnScrollViewGUI;
    public event MenuScreenEventHandler OnNonScrollViewGUI;

    /// <summary>
    /// Wall-clock time of the last cloud move. It must be reset after the object was inactive, or
    /// the clouds jump by the whole hidden interval.
    /// </summary>
    private DateTime lastCloudsDrawn;
    private Vector2 scrollPosition;
    /// <summary>
    /// Sliding window of the last scrollSmoothness touch deltas. Their mean is the scroll motion
    /// for the frame, so scrolling eases out as zero entries push the old motion out after the
    /// finger stops.
    /// </summary>
    private List<Vector2> deltas;

    /// <summary>
    /// Length of the deltas window. It is read only in ResetDeltas, which Start calls.
    /// </summary>
    public int scrollSmoothness;

    private int scrollTouchId;
    /// <summary>
    /// Where the first touch began. It is compared with the touch's position when it ends, to tell
    /// taps from drags.
    /// </summary>
    private Vector2 scrollTouchStartPos;
    
    private float arrowX;
    /// <summary>
    /// arrowDelta moves by arrowUpDown (+1 or -1) on each OnGUI call, and one eighth of it is added
    /// to arrowY.
    /// </summary>
    private float arrowY = 65, arrowDelta = 1;
    private float arrowUpDown = 1;
    
    /// <summary>
    /// Creates a child GameObject with a GUITexture; its local position is read as a viewport
    /// position, with z as draw order. Without a pixelInset, an empty inset is used, so the size
    /// comes from localScale alone.
    /// </summary>
    public static GUITexture CreateGuiTexture(string name, Transform guiParent, Vector3 pos, Texture2D texture, Rect? pixelInset = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = guiParent;
        go.transform.localPosition = pos;
        GUITexture guiTexture = go.AddComponent<GUITexture>();
        guiTexture.texture = texture;
        guiTexture.pixelInset = pixelInset != null ? pixelInset.Value : new Rect(0, 0, 0, 0);
        return guiTexture;
    }

    /// <summary>
    /// Creates a centred white header GUIText. The font size is 35 on screens under 2000 pixels
    /// tall and 70 from 2000 up.
    /// </summary>
    private static GUIText CreateGuiText(string name, Transform guiParent, Vector3 pos, Font font, string content)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = guiParent;
        go.transform.localPosition = pos;
        GUIText text = go.AddComponent<GUIText>();
        text.font = font;

        if (Screen.height <= 520)
        {
            text.fontSize = 35;
        }
        else if (Screen.height <= 1200)
        {
            text.fontSize = 35;
        }
        else if (Screen.height >= 2000)
        {
            text.fontSize = 70;
        }
        else {
            text.fontSize = 35;
        }
        
        text.material.color = Color.white;
        text.text = content;
        text.anchor = TextAnchor.MiddleCenter;
        return text;
    }

    /// <summary>
    /// Restarts the cloud timer. SelectModeSceneController calls this when it shows a menu, so time
    /// spent hidden is not applied all at once.
    /// </summary>
    public void ResetCloudsDeltaTime()
    {
        lastCloudsDrawn = DateTime.Now;
    }

    [HideInInspector]
    public DialogParams dialogParams;

    /// <summary>
    /// Set by the public ShowDialog and read by the private one, which runs only while
    /// IsDialogShown is true.
    /// </summary>
    private DialogInfo dialogInfo;

    // Use this for initialization
    void Start()
    {

        // Skins and textures load by name from a Resources folder. The as casts yield null if an
        // asset is missing or of another type.
        dialogParams = new DialogParams {
            MenuSkin = Resources.Load("DM_GUI_Menu_Skin") as GUISkin,
            InGameMenu = Resources.Load("DM_GUI_In-Game_Menu_Skin") as GUISkin,
            LabelRect = new Rect(0, 150, 300, 50),
            MessageRect = new Rect(0, 165, 180, 100f),
            ButtonsRect = new Rect(45, 250, 85, 20),
            FrameRect = new Rect(0, 70, 240, 300),
            Background = Resources.Load("dialog-background") as Texture2D,
            Frame = Resources.Load("dialog-frame") as Texture2D
        };

        CreateGuiText("Header", transform, header.position, header.font, header.text);
        // The background sits at the viewport centre with z 0. DrawClouds gives the clouds z 1, so
        // they draw above it.
        CreateGuiTexture("Background", transform, new Vector3(0.5f, 0.5f), background);
        foreach (MenuCloud cloud in clouds)
        {
            cloud.pos = cloud.startingPos;
            cloud.guiTexture = CreateGuiTexture("Cloud", transform, Vector3.zero, cloud.image);
            // The y scale is divided by the screen aspect so clouds keep the image's proportions.
            // Example: a 200x100 image, cloudsSize 0.001 and a 1920x1080 screen give 0.2 by
            // 0.1/0.5625 ≈ 0.178, which is 384 by 192 pixels.
            cloud.guiTexture.transform.localScale = new Vector3(cloud.image.width * cloudsSize, cloud.image.height * cloudsSize / ((float)Screen.height / Screen.width), 1);
        }

        // Starts the timer, so the first DrawClouds step covers only the time since Start.
        ResetCloudsDeltaTime();
        scrollPosition = Vector2.zero;
        // Fills the window with zeros, so SmoothDelta averages over the full count from the first
        // frame.
        ResetDeltas();
    }
    
    // Update is called once per frame
    void Update()
    {
        DrawClouds();
    }

    private void DrawClouds()
    {
        // Elapsed wall-clock seconds since the last move or reset.
        float deltaTime = (float)((DateTime.Now - lastCloudsDrawn).TotalMilliseconds / 1000);
        foreach (MenuCloud cloud in clouds)
        {
            cloud.pos += new Vector2(cloud.speed * deltaTime, 0);
            // Past 1.2, which is 20% beyond the right edge, a cloud restarts at -0.2 at its
            // starting height. Example: speed 0.05 with a 0.5 s gap moves it 0.025.
            if (cloud.pos.x >= 1.2f)
            {
                cloud.pos = new Vector2(-0.2f, cloud.startingPos.y);
            }
            cloud.guiTexture.transform.localPosition = new Vector3(cloud.pos.x, cloud.pos.y, 1);
        }
        lastCloudsDrawn = DateTime.Now;
    }



    /// <summary>
    /// Displays pair of lists on screen.
    /// </summary>
    /// <param name="lists">Lists to show</param>
    /// <param name="skin">GUISkin</param>
    /// <param name="fontRight">Font for right list entries</param>
    /// <param name="fontLeft">Font for left list entries</param>
    /// <param name="rect">Rect for left list. In middle-center scaled coordinates</param>
    /// <param name="padding">Delta in scaled units for rect for second list and below</param>
    public static void DisplayListPair(Dictionary<string, string> lists, GUISkin skin, Font fontRight, Font fontLeft, Rect rect, Vector2 padding)
    {
        // Sets the shared GUI.skin, which stays in effect for later GUI calls in the same pass.
        GUI.skin = skin;
        GUIStyle rightStyle = new GUIStyle {
            font = fontRight,
            alignment = TextAnchor.MiddleRight,
            normal = {
                textColor = new Color(1f, 1f, 1f)
            }
        };
        GUIStyle leftStyle = new GUIStyle {
                              font = fontLeft,
                              alignment = TextAnchor.MiddleLeft,
                              normal = {
                                  textColor = Color.white
                              }
                          };

        // The font size is 25 on screens under 2000 pixels tall and 50 from 2000 up.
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

        float deltaY = 0;
        // Each entry becomes a row: the key is right-aligned and shifted left by padding.x/2, the
        // value is left-aligned and shifted right by padding.x/2. Example: rect.x 0, width 200 and
        // padding (20, 30) give a key rect at -10 and a value rect at 10, both 100 wide, with the
        // next row 30 lower.
        foreach (var entry in lists)
        {
            GUI.Label(Tools.ScaledRect(rect.x - padding.x / 2, rect.y + deltaY, rect.width / 2, rect.height), entry.Key, rightStyle);
            GUI.Label(Tools.ScaledRect(rect.x + padding.x / 2, rect.y + deltaY, rect.width / 2, rect.height), entry.Value, leftStyle);
            deltaY += padding.y;
        }
    }

    /// <summary>
    /// Rebuilds the window as scrollSmoothness zero vectors.
    /// </summary>
    private void ResetDeltas()
    {
        deltas = new List<Vector2>();
        for (int i = 0; i != scrollSmoothness; i++)
        {
            deltas.Add(Vector2.zero);
        }
    }

    /// <summary>
    /// Appends the newest delta and drops the oldest, so the count stays fixed.
    /// </summary>
    private void UpdateDelta(Vector2 delta)
    {
        deltas.Add(delta);
        deltas.RemoveAt(0);
    }

    /// <summary>
    /// Mean of the window. Example: with scrollSmoothness 4 and a window of
    /// (0,0),(0,0),(0,0),(0,40), the result is (0,10). It stays there for three idle frames and
    /// drops to zero on the fourth.
    /// </summary>
    private Vector2 SmoothDelta
    {
        get
        {
            return deltas.Aggregate(Vector2.zero, (current, delta) => current + delta) / deltas.Count;   
        }
    }

    /// <summary>
    /// While true, scroll input is ignored, both events get handleTap false, and the dialog is
    /// drawn.
    /// </summary>
    private bool IsDialogShown { get; set; }

    void OnGUI()
    {
        if (IsDialogShown)
        {
            ShowDialog();
        }

        if (OnNonScrollViewGUI != null)
        {
            // Content outside the scroll view may act on taps unless a dialog is open.
            OnNonScrollViewGUI(!IsDialogShown);
        }

        if (OnScrollViewGUI != null)
        {
            GUI.skin = menuSkin;
            var rect = Tools.ScaledRect(scrollViewRect.x, scrollViewRect.y, scrollViewRect.width, scrollViewRect.height);
            // Widens the view by the scrollbar width plus 1 and shifts it left by half that width,
            // so the content area stays centred beside the scrollbar.
            rect.width += GUI.skin.verticalScrollbar.fixedWidth + 1;
            rect.x -= GUI.skin.verticalScrollbar.fixedWidth / 2;
            if (!IsDialogShown)
            {
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
                {
                    scrollTouchStartPos = Input.touches[0].position;
                }

                // Only moves of the first touch inside the view feed the window. Every other frame
                // pushes zero, which lets the average decay.
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved && Tools.IsInsideRect(Input.touches[0].position, rect))
                {
                    UpdateDelta(Input.touches[0].deltaPosition);
                }
                else {
                    UpdateDelta(Vector2.zero);
                }           
                scrollPosition += SmoothDelta / Tools.ScreenHeightCoefficient;
            }
            // Content size comes from scrollViewRect.width and scrollHeight. The last two
            // arguments hide the horizontal scrollbar and always show the vertical one.
            scrollPosition = GUI.BeginScrollView(rect,
                                                 scrollPosition,
                                                 Tools.ScaledRect(0f, 0f, scrollViewRect.width, scrollHeight),
                                                 false, true);

            // handleTap is true when no dialog is open and there is no touch, the touch has not
            // ended or been cancelled, or its scaled distance from the start is at most MoveDelta.
            // So lifting after a longer drag counts as a scroll, not a tap.
            OnScrollViewGUI((Input.touchCount <= 0 || (Input.touches[0].phase != TouchPhase.Ended && Input.touches[0].phase != TouchPhase.Canceled || !(Tools.ScaleScalar((Input.touches[0].position - scrollTouchStartPos).magnitude) > MoveDelta))) && !IsDialogShown);
            GUI.EndScrollView();
        }

        if (IsDialogShown)
        {
            // Drawn again after the menu content, so it is painted over it.
            ShowDialog();
        }

        // Keys H and S set the StoreArrow preference to 1 and 0.
        if (Input.GetKeyDown(KeyCode.H))
        {
            PlayerPrefs.SetInt("StoreArrow", 1);
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            PlayerPrefs.SetInt("StoreArrow", 0);
        }

        // The arrow appears only while the store menu is current and
        // StoreMenuController.GameScrollArrow is true. Any vertical scroll motion above 0.01
        // stores StoreArrow as 1.
        if (SelectModeSceneController.Instance != null && SelectModeSceneController.Instance.CurrentType == SelectModeSceneController.UIType.StoreMenu && StoreMenuController.GameScrollArrow)
        {
            if (Mathf.Abs(SmoothDelta.y) > 0.01f)
            {
                PlayerPrefs.SetInt("StoreArrow", 1);
            }
            
            // Depth is saved and restored so that the arrow's depth does not carry over to later
            // GUI calls.
            int depth = GUI.depth;
            GUI.depth = 1;
            // Trace: arrowDelta rises from 1 to 100, reverses, falls to -1, then reverses again.
            // The vertical offset therefore ranges from about -0.125 to 12.5.
            if (arrowDelta >= MoveDelta || arrowDelta < 0)
            {
                arrowUpDown = -arrowUpDown;
            }
            arrowDelta += arrowUpDown;
            GUI.DrawTexture(Tools.ScaleRect(new Rect(arrowX, arrowY + arrowDelta / 8, MoveDelta, MoveDelta), true, true), Resources.Load("menuStoreArrow") as Texture);
            GUI.depth = depth;
        }
    }
    
    /// <summary>
    /// Draws a heading and the buttons stacked below it, and returns the height they used. Example:
    /// labelBottomPadding 10, three unchecked buttons and a step of 40 give deltaY 130, which
    /// returns 90 + labelTopPadding.
    /// </summary>
    public float DisplayButtonsSeries(string label, List<MenuListButton> buttons, ButtonsSeriesInfo info, bool handleTap)
    {
        GUIStyle labelStyle = new GUIStyle {
            font = header.font,
            alignment = TextAnchor.MiddleCenter,
            normal = {
                textColor = new Color(1f, 0.85f, 0f)
            }
        };

        // The font size is 25 on screens under 2000 pixels tall and 50 from 2000 up.
        if (Screen.height <= 520)
        {
            labelStyle.fontSize = 25;
        }
        else if (Screen.height <= 1200)
        {
            labelStyle.fontSize = 25;
        }
        else if (Screen.height >= 2000)
        {
            labelStyle.fontSize = 50;
        }
        else {
            labelStyle.fontSize = 25;
        }

        GUI.Label(Tools.ScaleRect(info.labelRect), label, labelStyle);
        float deltaY = info.labelBottomPadding;
        foreach (var button in buttons)
        {
            button.DisplayButton(deltaY, handleTap);
            deltaY += info.buttonsPadding.height;
            // A checked button takes the extra height of its checked background over its normal
            // one.
            if (button.IsChecked)
            {
                deltaY += button.CheckedInfo.backgroundRect.height - button.Info.backgroundRect.height;
            }
        }
        return deltaY - info.buttonsPadding.height + info.labelTopPadding;
    }

    /// <summary>
    /// A request is dropped while another dialog is open. The caller's handler is subscribed before
    /// the closing lambda, so it runs first; a null handler leaves only the closer. Drawing happens
    /// in later OnGUI passes.
    /// </summary>
    public void ShowDialog(string label, string message, DialogInfo.DialogButtonsType buttonsType, DialogInfo.DialogEventHandler onYes = null, DialogInfo.DialogEventHandler onNo = null, DialogInfo.DialogEventHandler onOk = null)
    {
        if (IsDialogShown)
        {
            return;
        }
        IsDialogShown = true;
        dialogInfo = new DialogInfo {
                              Label  = label,
                              Message = message,
                              Params = dialogParams,
                              ButtonsType = buttonsType
                          };
        dialogInfo.OnNo += onNo;
        dialogInfo.OnNo += () =>
        {
            IsDialogShown = false;
        };
        dialogInfo.OnYes += onYes;
        dialogInfo.OnYes += () =>
        {
            IsDialogShown = false;
        };
        dialogInfo.OnOk += onOk;
        dialogInfo.OnOk += () =>
        {
            IsDialogShown = false;
        };
    }

    /// <summary>
    /// Sets button and label font sizes on the MenuSkin object itself, so the sizes persist for
    /// anything else that uses that skin.
    /// </summary>
    void ShowDialog()
    {
        GUI.skin = dialogInfo.Params.MenuSkin;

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

        // A 60%-alpha overlay spans twice the screen, starting half a screen up and to the left,
        // so it covers the whole screen. Alpha is then restored to 1 for the frame and text.
        GUI.color = new Color(1, 1, 1, 0.6f);
        GUI.Label(new Rect(-0.5f * Screen.width, -0.5f * Screen.height, 2 * Screen.width, 2 * Screen.height), dialogInfo.Params.Background, dialogInfo.Params.InGameMenu.button);
        GUI.color = new Color(1, 1, 1, 1);
        GUI.Label(Tools.ScaleRect(dialogInfo.Params.FrameRect), dialogInfo.Params.Frame, dialogInfo.Params.InGameMenu.button);

        GUI.Label(Tools.ScaleRect(dialogInfo.Params.LabelRect), dialogInfo.Label, new GUIStyle(GUI.skin.label) {
                      alignment = TextAnchor.MiddleCenter, 
                      normal = {textColor = Color.white}
                  });
        

        GUI.Label(Tools.ScaleRect(dialogInfo.Params.MessageRect), dialogInfo.Message, new GUIStyle {
            font = dialogInfo.Params.MessageFont,
            alignment = TextAnchor.MiddleLeft,
            normal = {
                textColor = new Color(1f, 1f, 1f)
            },
            wordWrap = true
        });

        switch (dialogInfo.ButtonsType)
        {
            case DialogInfo.DialogButtonsType.YesNo:
                // Yes sits at -x and No at +x, mirroring each other, while OK is centred at x 0. A
                // click raises the event, whose closing handler clears IsDialogShown, so the next
                // pass no longer draws the dialog.
                if (AudioController.ButtonSound(Tools.ScaledRect(-dialogInfo.Params.ButtonsRect.x, dialogInfo.Params.ButtonsRect.y, dialogInfo.Params.ButtonsRect.width, dialogInfo.Params.ButtonsRect.height), "Yes"))
                {
                    dialogInfo.YesClicked();
                }

                if (AudioController.ButtonSound(Tools.ScaledRect(dialogInfo.Params.ButtonsRect.x, dialogInfo.Params.ButtonsRect.y, dialogInfo.Params.ButtonsRect.width, dialogInfo.Params.ButtonsRect.height), "No"))
                {
                    dialogInfo.NoClicked();
                }
                break;
            case DialogInfo.DialogButtonsType.Ok:
                if (AudioController.ButtonSound(Tools.ScaledRect(0f, dialogInfo.Params.ButtonsRect.y, dialogInfo.Params.ButtonsRect.width, dialogInfo.Params.ButtonsRect.height), "OK"))
                {
                    dialogInfo.OkClicked();
                }
                break;
        }
    }

}
