/*
 * Menu-scene checks: moving between the main menu's screens, picking a location, the options and
 * stats screens, confirmation dialogs, drifting clouds and choosing fonts by screen height. Most
 * tests begin at level 0 with Start and drive the GUI through typed clicks, taps and swipes. They
 * then read SelectModeSceneController's current screen, the loaded level or the stored prefs.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static SelectModeSceneController.UIType Current
    {
        get { return SelectModeSceneController.Instance.CurrentType; }
    }

    [Fact]
    public void MainMenuOpensEachScreenAndBackReturns()
    {
        Start();
        // Each pair gives a main-menu button and the screen it opens. Back must return to MainMenu
        // with Play drawn again every time.
        foreach (var pair in new[] {
            Tuple.Create("settings", SelectModeSceneController.UIType.OptionsMenu),
            Tuple.Create("stats", SelectModeSceneController.UIType.StatsMenu),
            Tuple.Create("upgrade", SelectModeSceneController.UIType.StoreMenu),
            Tuple.Create("Play", SelectModeSceneController.UIType.LocationMenu) })
        {
            Run("click " + pair.Item1, "wait 0.1");
            Assert.Equal(pair.Item2, Current);
            Run("click Back", "wait 0.1");
            Assert.Equal(SelectModeSceneController.UIType.MainMenu, Current);
            Assert.True(Shown("Play"));
        }
    }

    [Fact]
    public void LocationChooserSwipesAndRunsOnlyUnlockedLocations()
    {
        Start();
        // One swipe left brings the survival card to x 100. It is locked because it has not been
        // bought, so a tap there neither loads a level nor stores GameMode.
        Run("click Play", "wait 0.1", "swipe left", "wait 0.3");
        Assert.Equal(100, Control("location-survival").rect.x);
        Assert.True(Shown("lock"));
        Run("tap 160 200", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(PlayerPrefs.HasKey("GameMode"));

        Run("swipe right", "wait 0.3");
        Assert.Equal(100, Control("location-normal").rect.x);
        // "Loading..." is drawn as soon as the card is tapped, while level 1 only loads after the
        // next wait. Normal mode is stored as GameMode 0.
        Run("tap 160 200");
        Assert.True(Shown("Loading..."));
        Run("wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("GameMode", -1));
    }

    [Fact]
    public void SurvivalRunsOnceBought()
    {
        // Survival runs only once this pref is set, and it uses its own music and skybox.
        PlayerPrefs.SetInt("SurvivalModeIsBought", 1);
        StartRun(survival: true);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(GameController.IsSurvival);
        Assert.Equal("music-survival", AudioController.Instance.gameObject.GetComponents<AudioSource>()[0].clip.name);
        Assert.Equal("sky-survival", RenderSettings.skybox.name);
    }

    [Fact]
    public void OptionsBackStoresTutorialCameraAndVolumes()
    {
        Start();
        // Both taps must switch their toggles off from the default of 1, "On" leaves music near 0
        // and sound near 1, and Back stores them all and returns to the main menu.
        Run("click settings", "wait 0.1", "tap 160 152", "tap 280 212", "click On", "click Back");
        Assert.Equal(0, PlayerPrefs.GetInt("Tutorial", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("Camera", 1));
        Assert.InRange(PlayerPrefs.GetFloat("MusicVolume"), 0.0f, 0.1f);
        Assert.InRange(PlayerPrefs.GetFloat("SoundVolume"), 0.9f, 1.0f);
        Assert.Equal(SelectModeSceneController.UIType.MainMenu, Current);
    }

    [Fact]
    public void StatsShowsTheKeptStats()
    {
        PlayerPrefs.SetInt("HighestScore", 12345);
        PlayerPrefs.SetInt("LongestFly", 678);
        PlayerPrefs.SetInt("MaxBottles", 9);
        PlayerPrefs.SetInt("TotalGames", 3);
        PlayerPrefs.SetInt("TotalDistance", 4321);
        PlayerPrefs.SetInt("TotalBottles", 1500);
        Start();
        Run("click stats", "wait 0.1");
        // Large values must be shown with thousands separators, and distances with " m".
        foreach (var text in new[] { "12,345", "678 m", "9", "3", "4,321", "1,500" })
        {
            Assert.True(Shown(text), text);
        }
    }

    [Fact]
    public void DialogNoClosesWithoutItsHandlerAndYesCallsIt()
    {
        StartRun();
        // Main Menu from the pause screen opens the "Wise Decision?" dialog. No must only close it
        // and stay on level 1, and Yes must load level 0.
        Run("click pause", "wait 0.1", "click Main Menu", "wait 0.1");
        Assert.True(Shown("Wise Decision?"));
        Run("click No", "wait 0.1");
        Assert.False(Shown("Wise Decision?"));
        Assert.Equal(1, Application.loadedLevel);
        Run("click Main Menu", "wait 0.1", "click Yes");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void CloudsDriftAndWrap()
    {
        Start();
        var cloud = SelectModeSceneController.Instance.mainMenu.clouds[0];
        // Starting at x 1.19 with speed 1, the cloud must wrap round to x between -0.2 and 0. The
        // sleep puts real time between Start and the wait.
        cloud.speed = 1;
        cloud.pos = new Vector2(1.19f, 0.8f);
        System.Threading.Thread.Sleep(50);
        Run("wait 0.1");
        Assert.InRange(cloud.pos.x, -0.2f, 0.0f);
        Assert.Equal(cloud.pos.x, cloud.guiTexture.transform.localPosition.x);
    }

    [Theory]
    [InlineData(480, "iPhone_3gs")]
    [InlineData(2048, "ipadAir")]
    public void FontsComeFromTheFolderForTheScreenHeight(int height, string folder)
    {
        // The width is two thirds of the height in integer division: 480 gives 320, and 2048 gives
        // 4096/3, which is 1365.
        Screen.SetResolution(height * 2 / 3, height, true);
        Start();
        Run("wait 0.1");
        Assert.Equal(folder, FontsController.ResourcesFolder);
        Assert.Equal("block", SelectModeSceneController.Instance.storeMenu.header.font.name);
        Assert.Equal("block", SelectModeSceneController.Instance.mainMenu.menuSkin.font.name);
    }
}
