/*
 * Shows the game's locations as a horizontal row of texture buttons that the player swipes
 * through, and starts the chosen one. Start hooks DisplayLocations onto MenuScreen's non-scroll
 * GUI event. Update turns swipes into Next or Previous. Move animates the row's x offset with a
 * MotionsCollection, and Update copies that motion's value into startPosition each frame. Only a
 * tap on the current tile can start a level, and tiles for which GetLocked is true get a lock
 * overlay and are never started; OnGUI separately draws a Back button to the main menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocationMenuController : MonoBehaviour
{
    private const float LocationsListMovingTime = 0.2f;
    public List<Texture2D> locationsTextures;
    public Vector2 locationsSize;
	public Rect locationsPadding;
	public Vector2 startPosition;
	public Texture2D lockTexture;
	public Rect lockedRect;

    public GUISkin menuSkin;
    public Rect buttonBackRect;
    public Font buttonNameFont;
    public GUISkin noBordersSkin;
    /// <summary>
    /// Index of the tile that taps act on; Next and Previous keep it between 0 and Count - 1.
    /// </summary>
    private int currentLocation;
    /// <summary>
    /// True from Move until the motion ends; it blocks new moves and makes Update follow the
    /// motion.
    /// </summary>
    private bool moving;
    private MotionsCollection movingMotion;

    public Texture2D buttonBackground;

	/// <summary>
	/// Copy of startPosition taken in Start; Move measures every slide target from it rather than
	/// from the per-frame startPosition.
	/// </summary>
	Vector2 initialPosition = new Vector2();


    private void Start()
    {
        this.currentLocation = 0;
        this.moving = false;
		initialPosition = startPosition;
        // DisplayLocations is drawn through MenuScreen's event instead of this class's OnGUI, and
        // that event supplies the handleTap flag.
        this.GetComponent<MenuScreen>().OnNonScrollViewGUI += this.DisplayLocations;
    }

    private void Update()
    {
        if (InputController.Instance.IsInput(InputController.InputType.SwipeLeft))
        {
            this.Next();
        }
        if (InputController.Instance.IsInput(InputController.InputType.SwipeRight))
        {
            this.Previous();
        }
        // While sliding, only x follows the motion's abstract vector; y keeps its current value.
        if (this.moving)
        {
            this.startPosition = new Vector2(this.movingMotion[0].AbstractVector.x, this.startPosition.y);
        }
    }

    /// <summary>
    /// Only index 1 can be locked. It stays locked while the SurvivalModeIsBought pref is 0 or has
    /// never been set.
    /// </summary>
    private static bool GetLocked(int index)
    {
		switch(index){
		case 1:
            return (PlayerPrefs.GetInt("SurvivalModeIsBought", 0) == 0);
		}
		return false;
    }

    /// <summary>
    /// Writes GameMode 0 or 1 for the first two tiles, switches the UI back to the main menu, then
    /// asynchronously loads build index 1. Any other index returns before doing either.
    /// </summary>
    private static void RunLocation(int index)
    {
        switch (index)
        {
            case 0:
				PlayerPrefs.SetInt ("GameMode", 0);
                    break;

                case 1:
					PlayerPrefs.SetInt ("GameMode", 1);
                    break;
            default:
                return;
        }
        SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
        Application.LoadLevelAsync(1);
    }

    private void DisplayLocations(bool handleTap)
    {


        GUI.skin = noBordersSkin;

        // The whole height chain below is the body of this if, so startPosition.x is reset only
        // while idle on the first tile. Example: Screen.height 1080 falls in the 1021–1100 branch
        // and sets 127.
        if (!this.moving && this.currentLocation == 0)
        if (Screen.height <= 520)
        {
            this.startPosition.x = 100f;

        }
        else if (Screen.height <= 1020)
        {
            this.startPosition.x = 100f;
        }
        else if (Screen.height > 1020 && Screen.height <= 1100)
        {
            this.startPosition.x = 127f;
        }
        else if (Screen.height >= 1100 && Screen.height <= 1200)
        {
            this.startPosition.x = 84.1f;
        }

        else if (Screen.height >= 2000)
        {
            this.startPosition.x = 127f;
        }
        else {
            this.startPosition.x = 127f;
        }
        for (int i = 0; i != this.locationsTextures.Count; i++)
        {
            // Tile i sits (i+1)*padding.x + i*(padding.width + size.x) to the right of
            // startPosition.x and (i+1)*padding.y below it. Example: with padding.x 20,
            // padding.width 30 and size.x 300, the offsets are 20 and 370, a step of 350, which is
            // the same step Move slides by.
            Rect rect = Tools.ScaledRect(startPosition.x + (i + 1) * locationsPadding.x + i * locationsPadding.width + i * locationsSize.x, startPosition.y + (i + 1) * locationsPadding.y, locationsSize.x, locationsSize.y, false, false, true);
            GUI.BeginGroup(rect);
			if (GUI.Button(new Rect(0f, 0f,rect.width,rect.height), this.locationsTextures[i]))
			{

                // A tap counts only on the current tile, only when the caller allows taps, and
                // only if InputController hasn't already consumed the touch. A locked tile still
                // plays the sound.
                if (i == this.currentLocation && handleTap && !InputController.Instance.IsTouchHandled)
                {
                    AudioController.PlayButtonSound();
                    if (!GetLocked(i))
                    {
                        RunLocation(i);
                    }
                }
            }
            if (GetLocked(i))
            {
                // lockedRect is relative to the tile's group, so the overlay lands at the same
                // spot on every locked tile.
                GUI.Button(Tools.ScaleRect(this.lockedRect), this.lockTexture);
            }
            GUI.EndGroup();
        }
    }

    private void OnGUI()
    {
        GUI.skin = menuSkin;





        // Writes font sizes into the shared menu skin: 50 at heights of 2000 or more, and 25 for
        // every other height.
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


        if (AudioController.ButtonSound(Tools.ScaleRect(this.buttonBackRect, true, false), "Back"))
        {

            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
        }
        
    }


    private void Move(bool next)
    {
        if (this.moving)
        {
            return;
        }
        // Each location is one step of size.x + padding.x + padding.width further left of
        // initialPosition. Example: with initialPosition.x 100, a step of 350, currentLocation 0
        // and next, destX = 100 - 350 = -250; going back from location 1 gives 100.
        float destX = initialPosition.x + (this.locationsSize.x + this.locationsPadding.x + this.locationsPadding.width) * (this.currentLocation + (next ? 1 : -1)) * -1;
        this.movingMotion = new MotionsCollection();
        this.movingMotion.AddMotion(Motion.AddMotion(base.gameObject, Motion.MotionType.Abstract, Motion.BehaviourType.FromTo, Motion.FunctionType.SquareRoot, LocationMenuController.LocationsListMovingTime, 0f, new Vector3(startPosition.x, 0f, 0f), new Vector3(destX, 0f, 0f), false, true));
        this.moving = true;
        // When the motion finishes, the index changes and startPosition snaps to destX, so the row
        // rests exactly on the target.
        this.movingMotion.OnMotionsEnd += delegate
        {
            this.moving = false;
            this.currentLocation += (next ? 1 : -1);
            this.startPosition = new Vector2(destX, this.startPosition.y);
        };
    }

    private void Next()
    {
        // Stops at the last tile; Previous does the same at index 0.
        if (this.currentLocation == (this.locationsTextures.Count - 1))
        {
            return;
        }
        this.Move(true);
    }

    private void Previous()
    {
        if (this.currentLocation == 0)
        {
            return;
        }
        this.Move(false);
    }
}
