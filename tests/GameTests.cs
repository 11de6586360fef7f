/*
 * Whole-game scenarios built on GameTest: each test starts a run or a menu, places items or
 * obstacles ahead of the person, moves time on with typed commands, then checks HUD text, kept
 * prefs, UI state and lines written to the log. Ending a run goes through GameOver, which puts a
 * barrier in the person's way. Two tests feed their commands through standard input to
 * Program.Main instead, to cover the iPhone sign-in path and a prefs file on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
    /// <summary>
    /// Reads the text shown by one named child of the InGame panel, such as ScoreText or
    /// MultiplierText.
    /// </summary>
    static string HudText(string name)
    {
        return UIController.Instance.transform.FindChild("InGame").FindChild(name).GetComponent<GUIText>().text;
    }

    /// <summary>
    /// With no vehicle set in prefs, this one hit stops the run, as the game-over test asserts. The
    /// half-second wait gives the person time to cover the 5 units to the barrier.
    /// </summary>
    void GameOver()
    {
        PlaceAhead("Barrier", 5);
        Run("wait 0.5");
    }

    [Fact]
    public void ARunStartsWithThePrefsModeViewAndVehicle()
    {
        // Camera 1 must give the first-person view and PlayerVehicle 1 the HoverBoard, which also
        // raises the lives to two.
        PlayerPrefs.SetInt("Camera", 1);
        PlayerPrefs.SetInt("PlayerVehicle", 1);
        StartRun();
        var music = AudioController.Instance.gameObject.GetComponents<AudioSource>()[0];
        Assert.True(music.isPlaying);
        Assert.Equal("music-normal", music.clip.name);
        Assert.Equal(PersonController.ViewType.FirstPerson, PersonController.PersonView);
        Assert.Equal(UIController.UIType.InGame, UIController.Instance.CurrentType);
        Assert.Equal("sky-normal", RenderSettings.skybox.name);
        var holder = Person.Character.FindChild("Holder");
        Assert.Equal(1, holder.childCount);
        Assert.Equal("HoverBoard(Clone)", holder.GetChild(0).name);
        Assert.Equal(2, Person.Lives);
    }

    [Fact]
    public void ThePersonRunsScoresAndChangesStripeOnTheRoadLaidAhead()
    {
        StartRun();
        Run("swipe left");
        // Each swipe moves one stripe: left from the middle gives -stripeWidth, then two rights
        // give +stripeWidth.
        Assert.Equal(-Person.stripeWidth, Person.transform.position.x);
        Run("swipe right", "swipe right");
        Assert.Equal(Person.stripeWidth, Person.transform.position.x);
        // A touch that only begins, with no movement, must not count as a swipe, so after six
        // frames the person is still on the right stripe.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(300, 100) } };
        Host.Frames(6);
        Assert.Equal(Person.stripeWidth, Person.transform.position.x);
        Assert.False(PersonController.stopped);
        Assert.InRange(Person.transform.position.z, 30, 45);
        // At the 1x multiplier the score equals the distance. The HUD may trail the score by up to
        // 2 points.
        Assert.Equal(Stats.Distance, Stats.Score);
        Assert.InRange(int.Parse(HudText("ScoreText")), Stats.Score - 2, Stats.Score);
        Assert.Equal("1x", HudText("MultiplierText"));
        var parts = PlayerLoop.FindAll<TerrainPart>().OrderBy(p => p.IndexNumber).ToList();
        // The road must stay at least three part lengths ahead of the person, and the newest part
        // must already have an obstacle with its index.
        Assert.True(parts.Last().transform.position.z >= Person.transform.position.z + 3 * TerrainController.Instance.partLength);
        Assert.Contains(PlayerLoop.FindAll<Obstacle>(), o => o.IndexNumber == parts.Last().IndexNumber);
    }

    [Fact]
    public void BottlesAreCountedAndAPowerUpShowsOnTheHud()
    {
        StartRun();
        // Both are close enough to be reached within the half second: the bottle counts 1, and the
        // booster doubles the multiplier and shows its icon and the alcohol bar.
        PlaceAhead("Bottle", 3);
        PlaceAhead("WineBooster", 8);
        Run("wait 0.5");
        Assert.Equal("1", HudText("BottlesText"));
        Assert.Equal(2, Stats.Multiplier);
        Assert.Equal("2x", HudText("MultiplierText"));
        Assert.True(Shown("icon-megabottle"));
        Assert.True(UIController.Instance.alcoholBar.foreground.enabled);
    }

    [Fact]
    public void PauseShowsTheRunAndResumeCountsDown()
    {
        StartRun();
        Run("wait 0.5", "click pause", "wait 0.1");
        Assert.True(GameController.IsPaused);
        // While paused, the overlay must show each stat label and the run's distance with its
        // unit.
        foreach (var text in new[] { "Score:", "Distance:", "coins:", "Multiplier:", Stats.Distance + " m" })
        {
            Assert.True(Shown(text), text);
        }
        var z = Person.transform.position.z;
        var countdown = GameController.Instance.countdownTexture;
        // With Host.Paced off, half a second after Resume the countdown is still on its
        // resume_timer_13 frame and the person has not moved. The countdown is only shown to
        // finish in the paced 3.2 s wait that follows.
        Run("click Resume", "wait 0.5");
        Assert.True(countdown.enabled);
        Assert.Equal("resume_timer_13", countdown.texture.name);
        Assert.Equal(z, Person.transform.position.z);
        Host.Paced = true;
        Run("wait 3.2");
        Assert.False(GameController.IsPaused);
        Assert.False(countdown.enabled);
        Assert.True(Person.transform.position.z > z);
    }

    [Fact]
    public void NewGameAsksFirstThenStartsANewRun()
    {
        StartRun();
        // New Game asks for confirmation first. After Yes, a distance of at most 5 shows a new run
        // has started.
        Run("wait 0.5", "click pause", "wait 0.1", "click New Game", "wait 0.1", "click Yes", "wait 0.1");
        Assert.False(GameController.IsPaused);
        Assert.InRange(Stats.Distance, 0, 5);
    }

    [Fact]
    public void GameOverKeepsTheStatsThenTheStoreThenTheDeathScreen()
    {
        // Ten kept bottles plus the one collected in this run must give 11 at game over.
        // LongestFly and HighestScore take this run's values because prefs start empty.
        PlayerPrefs.SetInt("TotalBottles", 10);
        StartRun();
        PlaceAhead("Bottle", 2);
        GameOver();
        Assert.True(PersonController.stopped);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalGames"));
        Assert.Equal(11, PlayerPrefs.GetInt("TotalBottles"));
        Assert.Equal(Stats.Distance, PlayerPrefs.GetInt("LongestFly"));
        Assert.Equal(Stats.Score, PlayerPrefs.GetInt("HighestScore"));
        // The UI stays InGame until 2.4 s after the crash. By 2.8 s the store is open and the
        // in-game UI is gone, and Back from the store leads to the death screen.
        Run("wait 2.4");
        Assert.Equal(UIController.UIType.InGame, UIController.Instance.CurrentType);
        Run("wait 0.4");
        Assert.Equal(SelectModeSceneController.UIType.StoreMenu, SelectModeSceneController.Instance.CurrentType);
        Assert.Equal(UIController.UIType.None, UIController.Instance.CurrentType);

        Run("click Back", "wait 0.1");
        Assert.Equal(UIController.UIType.DeathScreen, UIController.Instance.CurrentType);
        foreach (var text in new[] { "You can do much better!", Stats.Distance + " m", "1 x" })
        {
            Assert.True(Shown(text), text);
        }
        Run("click twitter", "click facebook");
        // N0 groups thousands in the current culture, so 1234 is posted as "1,234" under an
        // English culture.
        Assert.Contains("Twitter: posted \"I scored " + Stats.Score.ToString("N0"), Log);
        Assert.Contains("Facebook: posted", Log);

        Run("click Play again", "wait 0.1");
        Assert.False(PersonController.stopped);
        Assert.Equal(UIController.UIType.InGame, UIController.Instance.CurrentType);
        GameOver();
        // The 3 s wait covers the delay between the crash and the store, so Back again reaches the
        // death screen.
        Run("wait 3", "click Back", "wait 0.1", "click Main Menu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void TheNewHighscoreBannerFliesInPastTheHighestScoreAndAThousand()
    {
        PlayerPrefs.SetInt("HighestScore", 500);
        StartRun();
        var banner = NewHighscore.Instance.transform;
        // Both limits must be passed: 900 beats the kept 500 but is below 1000, so the banner
        // stays at x -1. At 1200 it plays the sound and moves in.
        Stats.Score = 900;
        Run("wait 0.2");
        Assert.Equal(-1, banner.position.x);
        Stats.Score = 1200;
        Run("wait 0.5");
        Assert.Contains("Sound: highscore", Log);
        Assert.True(banner.position.x > -1);
    }

    [Fact]
    public void AdsShowOnTheMenusAndEverySecondGameOver()
    {
        StartRun();
        Assert.Contains("Chartboost: interstitial shown at default", Log);
        // A menu interstitial has already appeared by now. Counting only after this point, two
        // game overs must add exactly one interstitial.
        var before = Log.Length;
        GameOver();
        Run("wait 3", "click Back", "wait 0.1", "click Play again", "wait 0.1");
        GameOver();
        Assert.Single(Regex.Matches(Log.Substring(before), "interstitial shown"));
    }

    [Fact]
    public void NoAdsWithoutANetwork()
    {
        // Without a network, no Chartboost line may appear at all, neither on the menu nor at
        // either game over.
        Application.internetReachability = NetworkReachability.NotReachable;
        StartRun();
        GameOver();
        Run("wait 3", "click Back", "wait 0.1", "click Play again", "wait 0.1");
        GameOver();
        Assert.DoesNotContain("Chartboost", Log);
    }

    [Fact]
    public void OnTheIPhoneTheMenuSignsInAndLoadsTheScoreThatAGameOverReported()
    {
        // The queued commands are read as standard input, so Program.Main plays them up to a
        // running game before the test goes on in-process.
        Console.SetIn(new StringReader("click Play\nwait 0.1\ntap 160 200\nwait 0.1\n"));
        Program.Main(new[] { "--platform", "IPhonePlayer" });
        Assert.Contains("Authentication successful", Log);
        GameOver();
        var score = Stats.Score;
        Assert.Contains("Reporting score " + score + " on leaderboard com.mazerunner.topscore", Log);
        var before = Log.Length;
        Run("wait 3", "click Back", "wait 0.1", "click Main Menu", "wait 0.1");
        // The expected text joins "load scores" with the stub's Score.ToString, which gives board
        // + ": " + value.
        Assert.Contains("load scorescom.mazerunner.topscore: " + score, Log.Substring(before));
    }

    [Fact]
    public void ATypedSessionKeepsItsPrefsFile()
    {
        var file = Path.GetTempFileName();
        // Each prefs line is name, type and value separated by tabs. After one 1000-cell upgrade,
        // 5000 must be written back as 4000 by the time the session quits.
        File.WriteAllText(file, "TotalBottles\tint\t5000\n");
        Console.SetIn(new StringReader("click upgrade\nwait 0.1\nclick Buy\nprefs\nquit\n"));
        Program.Main(new[] { "--prefs", file, "--screen", "320x480" });
        Assert.Contains("GoldenStaffLevel = 1", Log);
        Assert.Contains("TotalBottles\tint\t4000", File.ReadAllText(file));
        File.Delete(file);
    }
}
