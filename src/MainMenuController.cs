/*
 * Draws the main menu with Unity's immediate-mode GUI and, on iPhone, signs the player into the
 * Social platform. Start creates the presents texture and starts authentication; a successful
 * sign-in loads the leaderboard scores and logs them. OnGUI sizes the settings, stats and upgrade
 * icon buttons and the fonts by Screen.height. It then shows either a Play button or a Loading
 * label, depending on Application.isLoadingLevel. Every button changes screens only by passing a
 * UIType to SelectModeSceneController.Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.Multiplayer;

public class MainMenuController : MonoBehaviour {

	public GUISkin menuSkin;
    public GUIStyle test;
    public Vector2 buttonsSize;
    public Vector2 buttonsPos;
    public float buttonsPaddingY;
    public Texture2D presentsTexture;
    public float presentsTextureWidth;
	
	private static bool isInitialized = false;

	public Texture2D SettingButton;
	public Texture2D StatsButton;
	public Texture2D UpgradeButton;
	public Texture2D LeaderBoardButton;
    public Vector2 AdditionalbuttonsSize;

	/// <summary>
	/// Leaderboard id passed to Social.LoadScores and assigned in ShowLeaderboard.
	/// </summary>
	private static string LeaderboardID = "com.mazerunner.topscore";
    private static readonly Dictionary<string, string> revMobAppIds = new Dictionary<string, string> {
    {"Android", "YOUR_REVMOB_APP_ID"}
    };

	// Use this for initialization
	void Start () {
		if(!StatsController.Instance.IsGameUpgradedToProVersion){

		}
		if(!isInitialized){

            isInitialized = true;
		}
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			authenticationUser();
		}
		// The height keeps the texture's aspect ratio, and the negative offsets centre the image
		// on the (0.5, 0.84) anchor. Example: a width of 400 on an 800x200 texture gives a height
		// of 100 and the rect (-200, -50, 400, 100). The object starts with zero x and y scale.
		MenuScreen.CreateGuiTexture("PresentsTexture", base.transform, new Vector3(0.5f, 0.84f, 0.5f), this.presentsTexture, Tools.ScaledRect(-this.presentsTextureWidth / 2f, -this.presentsTextureWidth * this.presentsTexture.height / this.presentsTexture.width / 2f, this.presentsTextureWidth, this.presentsTextureWidth * this.presentsTexture.height / this.presentsTexture.width, false, false, true)).transform.localScale = new Vector3(0f, 0f, 1f);
        
	}

   

    void Awake ()
    {
    }

    void Update ()
    {
    }

    private void OnGUI()
    {


        GUI.skin = menuSkin;

       
        // Icon size follows screen height: 100 px up to 520, 150 up to 1200, 200 from 2000 up, and
        // 150 in between. Stats sits top-left, settings top-right, and upgrade at the bottom with
        // its left edge 60 px left of centre. These rects are raw pixels, not passed through
        // Tools.ScaledRect. Example: a 1080x1920 screen falls to the last branch, giving settings
        // at (930, 0) and upgrade at (480, 1770), each 150 square.
        if (Screen.height <= 520)
        {
           GUI.skin.button.fontSize = 25;
           GUI.skin.label.fontSize = 25;

           if (GUI.Button(new Rect( Screen.width -100,0 , 100, 100), SettingButton, GUIStyle.none))
		{
		
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.OptionsMenu);
		}

			if (GUI.Button(new Rect( 0,0 , 100, 100), StatsButton, GUIStyle.none))
		{
			
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StatsMenu);
		}


           if (GUI.Button(new Rect( Screen.width/2 - 60 ,Screen.height- 100 ,100 , 100), UpgradeButton, GUIStyle.none))
		{

			
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
		}
		


        }
        else if (Screen.height <= 1200)
        {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;

            if (GUI.Button(new Rect(Screen.width - 150, 0, 150, 150), SettingButton, GUIStyle.none))
            {

                SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.OptionsMenu);
            }

            if (GUI.Button(new Rect(0, 0, 150, 150), StatsButton, GUIStyle.none))
            {

                SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StatsMenu);
            }


            if (GUI.Button(new Rect(Screen.width / 2 - 60, Screen.height - 150, 150, 150), UpgradeButton, GUIStyle.none))
            {


                SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
            }
        }

        else if (Screen.height >= 2000)
        {
           GUI.skin.button.fontSize = 50;
           GUI.skin.label.fontSize = 50;

		if (GUI.Button(new Rect( Screen.width -200,0 , 200, 200), SettingButton, GUIStyle.none))
            {
			
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.OptionsMenu);
            }

			if (GUI.Button(new Rect( 0,0 , 200, 200), StatsButton, GUIStyle.none))
		{
			
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StatsMenu);
		}
            

		
				if (GUI.Button(new Rect( Screen.width/2 - 60 ,Screen.height- 200 ,200 , 200), UpgradeButton, GUIStyle.none))
		{

			
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
		}

        }
        else {
            GUI.skin.button.fontSize = 25;
            GUI.skin.label.fontSize = 25;

            if (GUI.Button(new Rect(Screen.width - 150, 0, 150, 150), SettingButton, GUIStyle.none))
            {

                SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.OptionsMenu);
            }

            if (GUI.Button(new Rect(0, 0, 150, 150), StatsButton, GUIStyle.none))
            {

                SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StatsMenu);
            }




            if (GUI.Button(new Rect(Screen.width / 2 - 60, Screen.height - 150, 150, 150), UpgradeButton, GUIStyle.none))
            {


                SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
            }
        }


        // Application.isLoadingLevel stays true during an asynchronous load such as the one
        // LocationMenuController starts, so no Play button is drawn during that time.
        if (!Application.isLoadingLevel)
        {
         
         
            // Position and size go through Tools.ScaledRect, with 30 added to y and the size
            // rounded to whole units first.
            if (AudioController.ButtonSound(Tools.ScaledRect(this.buttonsPos.x, buttonsPos.y + 30, Mathf.RoundToInt(this.buttonsSize.x), Mathf.RoundToInt(this.buttonsSize.y), true, false), "Play"))
            {
		
				SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.LocationMenu);
            }


        }
        else
        {
            // A new style not taken from the skin: black, centred text, with font size 70 at
            // heights of 2000 or more and 35 otherwise.
            GUIStyle loadingStyle = new GUIStyle();
            loadingStyle.alignment = TextAnchor.MiddleCenter;
            loadingStyle.normal.textColor = new Color(0f,0f,0f);
           
            if (Screen.height <= 520)
            {
                loadingStyle.fontSize = 35;
              
            }
            else if (Screen.height <= 1200)
            {
                loadingStyle.fontSize = 35;
            }

            else if (Screen.height >= 2000)
            {
                loadingStyle.fontSize = 70;
            }
            else {
                loadingStyle.fontSize = 35;
            }
            GUI.Label(Tools.ScaledRect(0, 0, 200, 50, true, true), "Loading...", loadingStyle);
            
        }
    }

    /// <summary>
    /// The platform check is repeated here, so a call made anywhere else does nothing on other
    /// platforms. Authenticate reports through its callback: on success it logs the name, id and
    /// underage flag and then loads scores; on failure it only logs.
    /// </summary>
    private void authenticationUser()
    {
       
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
                Social.localUser.Authenticate((bool success) => {
                    // handle success or failure
                    if (success)
                    {
                        Debug.Log("Authentication successful");
                        string userInfo = "Username: " + Social.localUser.userName +
                                          "\nUser ID: " + Social.localUser.id +
                                          "\nIsUnderage: " + Social.localUser.underage;
                        Debug.Log(userInfo);
                        Loadleaderboard();
                    }
                    else
                        Debug.Log("Authentication failed");
                });
            

        }
           
     
    }
    private static void Loadleaderboard()
    {
        // LoadScores is asynchronous; the scores array arrives later in the callback.
        Social.LoadScores(LeaderboardID, (IScore[] scores) => {

            ProcessLoadedScores(scores);

        });
    }
    /// <summary>
    /// Only logs each score; an empty array logs nothing.
    /// </summary>
    static void ProcessLoadedScores(IScore[] scores)
    {
        if (scores.Length > 0)
        {
            foreach (var score in scores)
            {
                Debug.Log("load scores" + score);
            }
        }
    }
    /// <summary>
    /// Opens the platform's default leaderboard UI through Social.
    /// </summary>
    void ShowLeaderboard()
    {
        ILeaderboard ldb = Social.CreateLeaderboard();
        ldb.id = LeaderboardID;

        Social.ShowLeaderboardUI();
    }

   /// <summary>
   /// Opens the platform's achievements UI through Social.
   /// </summary>
   void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }
}
