/*
 * Runs one play session of the scene. Awake sets the shared Instance, prepares ad interstitials
 * and reads the saved mode. Start copies sounds, character prefabs and skyboxes from the property
 * singletons and then calls Restart, which rereads player settings and restarts the pool and the
 * other controllers in a fixed order. Update refreshes the score labels, applies the time scale
 * and drives the resume countdown. Pause, Resume, CountDown and Unpause share the static IsPaused
 * flag, which Update turns into a zero time scale. GameOver reports the score, schedules the death
 * screen and counts game overs between interstitials.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Static, so the count survives scene reloads through Reset(0). GameOver raises it only while
    /// ads are on and a network is reachable, and when it reaches 2 it shows an interstitial and
    /// resets the count to zero.
    /// </summary>
    private static int gameOversSinceInterstitial = 0;
    public enum GameMode
    {
        Survival = 1,
        Normal = 0,
    }

	/// <summary>
	/// Time scale used whenever the game is not paused. Update writes it to Time.timeScale every
	/// frame, so a change here takes effect on the next frame.
	/// </summary>
	public float timeScale;
	public GUIText scoreText;
	public GUIText multiplierText;
	public GUIText bottlesText;
	public static GameController Instance;
	public AudioClip sceneMusicNormal;
	public AudioClip sceneMusicSurvival;

    private GameObject currentCharacter;
    /// <summary>
    /// Prefab last passed to ChangeCharacterOnScene with fromWormhole set to true.
    /// </summary>
    [HideInInspector]public GameObject saveCharacterString;
    /// <summary>
    /// Camera local position saved before a character change; the next wormhole change restores it.
    /// </summary>
    private Vector3 savePersonCameraPosition;

    public Material normalSkybox, survivalSkybox;
	public GameObject TheFatDragonAnimation;
    public GameObject HoverBoardAnimation;
	public GameObject StolenCapeAnimation;
	public GameObject UFOFromPlutoAnimation;
    public GameObject RoosterAnimation;

    public GUITexture countdownTexture;
	
	public static bool IsTutorial = true;

    /// <summary>
    /// Read from the saved GameMode key, where 0 is Normal and 1 is Survival, in Awake and again in
    /// each Restart.
    /// </summary>
    public GameMode Mode { get; private set; }

    /// <summary>
    /// Time.time at the latest Restart.
    /// </summary>
    public static float StartTime { get; private set; }

	void Awake()
	{
        // Ad setup runs only when the saved RemoveAdds key is not 1 and a network is reachable.
        // The same check gates the game-over counter in GameOver.
        if (PlayerPrefs.GetInt("RemoveAdds") != 1 && Application.internetReachability != NetworkReachability.NotReachable)
        {
            ChartboostAndroid.init ("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
            ChartboostAndroid.cacheInterstitial ("default");
        }
        Instance = this;

 
        Mode = (GameMode) PlayerPrefs.GetInt("GameMode", 0);
	}
    void Start ()
    {
		scoreText.material.color = Color.white;
        // Only screens at least 2000 pixels tall get size 70. Every other height, including 1201
        // to 1999, ends at 35. The same ladder repeats for the multiplier and bottle labels.
        if (Screen.height <= 520)
        {
            scoreText.fontSize = 35;
        }
        else if (Screen.height <= 1200)
        {
            scoreText.fontSize = 35;
        }
        else if (Screen.height >= 2000)
        {
            scoreText.fontSize = 70;
        }
        else
        {
            scoreText.fontSize = 35;
        }

		multiplierText.material.color = Color.white;
        if (Screen.height <= 520)
        {
            multiplierText.fontSize = 35;
        }
        else if (Screen.height <= 1200)
        {
            multiplierText.fontSize = 35;
        }
        else if (Screen.height >= 2000)
        {
            multiplierText.fontSize = 70;
        }
        else
        {
            multiplierText.fontSize = 35;
        }

		bottlesText.material.color = Color.white;
        if (Screen.height <= 520)
        {
            bottlesText.fontSize = 35;
        }
        else if (Screen.height <= 1200)
        {
            bottlesText.fontSize = 35;
        }
        else if (Screen.height >= 2000)
        {
            bottlesText.fontSize = 70;
        }
        else
        {
            bottlesText.fontSize = 35;
        }

		// Copies assets from the property singletons, so their Instance fields must already be set
		// when this Start runs.
		sceneMusicNormal = SoundsProperties.Instance.sceneMusicNormal;
		sceneMusicSurvival = SoundsProperties.Instance.sceneMusicSurvival;
		AudioController.Instance.ButtonsSound = SoundsProperties.Instance.buttonsSound;

		TheFatDragonAnimation = CharactersProperties.Instance.TheFatDragonAnimation;
        HoverBoardAnimation = CharactersProperties.Instance.HoverBoardAnimation;
		StolenCapeAnimation = CharactersProperties.Instance.StolenCapeAnimation;
		UFOFromPlutoAnimation = CharactersProperties.Instance.UFOFromPlutoAnimation;
        RoosterAnimation = CharactersProperties.Instance.RoosterAnimation;

        normalSkybox = SkyboxesProperties.Instance.normalSkybox;
        // The survival skybox is replaced only when one is configured; otherwise the inspector
        // value stays.
        if (SkyboxesProperties.Instance.survivalSkybox != null)
        {
            survivalSkybox = SkyboxesProperties.Instance.survivalSkybox;
        }

        // Restart runs last so the music, prefabs and skyboxes it uses are already copied.
        Restart();
		if (!StatsController.Instance.IsGameUpgradedToProVersion)
		{
		}
    }
	
	/// <summary>
	/// Starts a fresh run in the loaded scene. It rereads the tutorial, mode and camera settings,
	/// then restarts music, UI and skybox. It returns every pooled object and reactivates the
	/// player. Next it restarts the person, obstacle, building and terrain controllers before
	/// resetting stats. Finally it spawns the character for the chosen vehicle.
	/// </summary>
	public void Restart()
	{
		PersonController.triggerOnce = false;
		
		IsTutorial = PlayerPrefs.GetInt("Tutorial", 1) == 1;
        Mode = (GameMode)PlayerPrefs.GetInt("GameMode", 0);
		
		StartTime = Time.time;
		
		AudioController.PlayMusic(Mode == GameMode.Normal ? sceneMusicNormal : sceneMusicSurvival);
		
		// A saved Camera value of 1 selects first person; any other value gives third person.
		bool cameraMode = PlayerPrefs.GetInt("Camera", 0) == 1;
		PersonController.PersonView = cameraMode ? PersonController.ViewType.FirstPerson : PersonController.ViewType.ThirdPerson;
		
		UIController.Instance.SetUiType(UIController.UIType.InGame);
		
		RenderSettings.skybox = Mode == GameMode.Normal ? normalSkybox : survivalSkybox;
		
		// The pool is emptied before the controllers restart, so any objects they push for the new
		// run come from a fully returned pool.
		ObjectsPool.Instance.Restart();

		PersonController.Instance.gameObject.SetActiveRecursively(true);
		
		PersonController.Instance.Restart();
		ObstaclesController.Instance.Restart();
		BuildingsController.Instance.Restart();
		TerrainController.Instance.Restart();
		StatsController.Instance.ResetCurrentGameStats();
		AchievementsController.ResetAchievementsInGameCounter();
		
		// The camera position is saved before the wormhole-style changes below, which restore it,
		// so the camera keeps its current placement.
		savePersonCameraPosition = PersonController.Instance.personCamera.transform.localPosition;
		// StolenCape is spawned as a default. The switch replaces it for each listed vehicle; any
		// other vehicle value keeps it and leaves the vehicle name empty.
		ChangeCharacterOnScene(StolenCapeAnimation,true,null);

		string vehicle = string.Empty;
		switch (PersonController.Vehicle)
		{
		case PersonController.PlayerVehicle.TheFatDragon:
			ChangeCharacterOnScene(TheFatDragonAnimation,true,null);
			vehicle = "TheFatDragon";
			break;
		case PersonController.PlayerVehicle.HoverBoard:
			ChangeCharacterOnScene(HoverBoardAnimation,true,null);
			vehicle = "HoverBoard";
			break;
		case PersonController.PlayerVehicle.StolenCape:
			ChangeCharacterOnScene(StolenCapeAnimation,true,null);
			vehicle = "StolenCape";
			break;
		case PersonController.PlayerVehicle.UFOFromPluto:
			ChangeCharacterOnScene(UFOFromPlutoAnimation,true,null);
			vehicle = "UFOFromPluto";
			break;
		}

		Dictionary<string, string> segmentation = new Dictionary<string, string>();
		segmentation.Add("GameMode", Mode == GameMode.Normal ? "Normal" : "Survival");
		segmentation.Add("IsTutorial",IsTutorial ? "Yes" : "No");
		segmentation.Add("PersonView", PersonController.PersonView == PersonController.ViewType.FirstPerson ? "FirstPerson" : "ThirdPerson");
		segmentation.Add("Vehicle", vehicle);
    }
	
	/// <summary>
	/// Camera for the current view: personCamera in first person, followingCamera in third person,
	/// and null for any other view type.
	/// </summary>
	public static Camera ActiveCamera
	{
		get
		{
			if (PersonController.PersonView == PersonController.ViewType.FirstPerson)
			{
				return PersonController.Instance.personCamera;
			}
			if (PersonController.PersonView == PersonController.ViewType.ThirdPerson)
			{
				return PersonController.Instance.followingCamera;
			}
			return null;
		}
	}
    void Update()
    {
        // CountDown runs before the time scale is applied, so an Unpause made there takes effect
        // in the same frame.
        CountDown();

		// Pausing only sets a flag; this line turns it into a stopped clock each frame.
		Time.timeScale = IsPaused ? 0 : timeScale;
		
		if (Input.GetKeyDown(KeyCode.Q))
		{
			// Pressing Q pauses the player in the editor.
			Debug.Break();
		}

		// N0 adds group separators and drops decimals, so a score of 12345 shows as 12,345 under
		// an English culture.
		scoreText.text = String.Format("{0:N0}",StatsController.Instance.Score);
		multiplierText.text = String.Format("{0:N0}x",StatsController.Instance.Multiplier);
		bottlesText.text = String.Format("{0}",StatsController.Instance.BottlesCount);

		if (Mode == GameMode.Normal)
		{
			// Set every frame while in Normal mode; in Survival mode this line never touches it.
			PersonController.Instance.AlcoConsumptionZero = true;
		}

    }
	
    void OnGUI ()
    {
    }

    /// <summary>
    /// C# picks this overload over the optional-parameter one for two-argument calls. It passes
    /// person as the prefab to spawn.
    /// </summary>
    public void ChangeCharacterOnScene(GameObject person, bool fromWormhole)
    {
        ChangeCharacterOnScene(person, fromWormhole, person);
    }

    /// <summary>
    /// Replaces the spawned character under the player's Holder child. A wormhole change remembers
    /// the prefab and puts the camera back at the saved position. Any other change first saves the
    /// current camera position. In fly mode it then moves the camera to 1.8 lower in y and 3.8
    /// lower in z than the person's local position.
    /// </summary>
    public void ChangeCharacterOnScene(GameObject person, bool fromWormhole, GameObject character = null)
    {
        if (fromWormhole)
            saveCharacterString = person; // for wormhole
        else
        {
            savePersonCameraPosition = PersonController.Instance.personCamera.transform.localPosition;
        }

        // Only the character tracked here is destroyed; currentCharacter then points at the new
        // copy.
        Destroy(currentCharacter);
        currentCharacter = null;


        // The character argument wins when it is given; otherwise person itself is spawned.
        if (character == null)
            currentCharacter = Instantiate(person, person.transform.position, person.transform.rotation) as GameObject;
        else
            currentCharacter = Instantiate(character, character.transform.position, character.transform.rotation) as GameObject;

        if (currentCharacter == null)
            Debug.LogError("Error: can't instatiate character prefab");

        currentCharacter.transform.parent = PersonController.Instance.Character.FindChild("Holder").transform;

        if (!fromWormhole)
        {
            if (PersonController.Instance.IsFlyMode)
            {
                PersonController.Instance.personCamera.transform.localPosition = new Vector3(0.0f, PersonController.Instance.Person.localPosition.y - 1.8f, PersonController.Instance.Person.localPosition.z - 3.8f);
            }
        }
        else
        {
            PersonController.Instance.personCamera.transform.localPosition = savePersonCameraPosition;
        }
        // The local transform is reset after parenting, so the character sits at Holder's origin
        // with unit scale and no rotation.
        currentCharacter.transform.localPosition = Vector3.zero;
        currentCharacter.transform.localScale = Vector3.one;
        currentCharacter.transform.localRotation = Quaternion.identity;

    }

    /// <summary>
    /// Always unpauses first. Level 0 reloads scene 0, level 1 restarts in place, and any other
    /// level only unpauses.
    /// </summary>
    public void Reset(int level)
    {
        Unpause();
        if (level == 0)
            Application.LoadLevel(level);
        else if (level == 1)
            Restart();
    }


    /// <summary>
    /// Static helper that runs the delayed switch on the shared Instance, because a coroutine needs
    /// a live MonoBehaviour.
    /// </summary>
    public static void DeathScreen(float time)
    {
        Instance.StartCoroutine(Instance.DeathScreenAfterTime(time));
    }

    private IEnumerator DeathScreenAfterTime(float time)
    {
        // WaitForSeconds counts scaled time, so this delay does not advance while Time.timeScale
        // is 0.
        yield return new WaitForSeconds(time);
        UIController.Instance.SetUiType(UIController.UIType.None);
        // Hides the in-game UI, then shows the store menu.
        SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
    }

    private static bool IsGameCenterAvailable
    {
        get
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
                return false;
            return false;
        }
    }

    /// <summary>
    /// Ends a run. On iPhone with a signed-in social user it reports the score. It detaches
    /// power-ups from the player, records the game over in stats and shows the death screen 3
    /// seconds later. For non-pro games it also stops the music and counts toward the next
    /// interstitial.
    /// </summary>
    public void GameOver()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer && Social.localUser.authenticated)
        {
            ReportScore(StatsController.Instance.Score, "com.mazerunner.topscore");
        }

        PowerUp.UnattachPowerUps(PersonController.Instance.gameObject);
		
		StatsController.Instance.ReportGameOver();
		DeathScreen(3.0f);

		if (!StatsController.Instance.IsGameUpgradedToProVersion)
		{
			AudioController.StopMusic();

            if (PlayerPrefs.GetInt("RemoveAdds") != 1 && Application.internetReachability != NetworkReachability.NotReachable)
            {
                gameOversSinceInterstitial++;

            }
			// Example: two counted game overs give 1 and then 2, so the second shows an
			// interstitial and resets the count to 0. Game overs without a network are not
			// counted.
			if(gameOversSinceInterstitial == 2)
			{
                ChartboostAndroid.showInterstitial ("default");
				gameOversSinceInterstitial = 0;
			}
		}
	}
	
	void onAppLovinEventReceived(string ev)
	{	
		Debug.Log("applovin response : " + ev);
		
		if (string.Equals(ev, "LOADEDINTER"))
		{
		}
		
		if (string.Equals(ev, "LOADFAILED"))
		{
		}
	}

    public static bool IsPaused { get; private set; }

	public static void Pause()
	{
		// Returns early when already paused, so the pause UI is set only once.
		if (IsPaused)
		{
			return;
		}
		IsPaused = true;
		UIController.Instance.SetUiType(UIController.UIType.Pause);
		if (!StatsController.Instance.IsGameUpgradedToProVersion)
		{
		}
    }
	
	/// <summary>
	/// Only Reset and CountDown clear the pause; Resume alone leaves the game paused until the
	/// countdown ends.
	/// </summary>
	private static void Unpause()
	{
		if (!IsPaused)
		{
			return;
		}
		IsPaused = false;
	}

    private DateTime startTime;
    private TimeSpan deltaTime;
    private bool isResuming;
    private int button_width = 200;
    private int button_height = 60;
    private int padding = 15;

    /// <summary>
    /// While resuming, measures wall-clock time with DateTime.Now, because Time.time stops while
    /// the time scale is 0. After more than 3 seconds it unpauses and hides the texture. Before
    /// that it loads a texture whose last digit is 4 minus the elapsed seconds, rounded down: 0.4 s
    /// gives 3, 1.5 s gives 2, and 2.9 s gives 1.
    /// </summary>
    public void CountDown()
    {
        if(isResuming)
        {
            TimeSpan deltaTime = DateTime.Now - startTime;
            if (deltaTime.TotalSeconds > 3)
            {
                Unpause();
                countdownTexture.guiTexture.enabled = false;
                isResuming = false;
            }
            else
            {
                countdownTexture.texture = Resources.Load(string.Format("resume_timer_1{0}", Mathf.FloorToInt(4 - (float)deltaTime.TotalSeconds))) as Texture2D;
            }
        }
    }

    /// <summary>
    /// Starts the 3-second countdown and restores the in-game UI. IsPaused stays true, so time
    /// stays stopped until CountDown unpauses.
    /// </summary>
    public static void Resume()
    {
        Instance.startTime = DateTime.Now;
        Instance.countdownTexture.guiTexture.enabled = true;
        Instance.isResuming = true;
		UIController.Instance.SetUiType(UIController.UIType.InGame);
    }

    /// <summary>
    /// Reads the shared Instance, so the controller must have run Awake before this is used.
    /// </summary>
    public static bool IsSurvival
    {
        get
        {
            return Instance.Mode == GameMode.Survival;
        }
    }

    /// <summary>
    /// Logs the attempt and hands the score to Unity's Social API; the callback only logs whether
    /// it succeeded.
    /// </summary>
    static private void ReportScore(long score, string leaderboardID)
    {
            Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
            Social.ReportScore(score, leaderboardID, success => {
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
            });
    }
}
