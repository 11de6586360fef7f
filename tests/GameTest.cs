using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as examples/Player does, at 320x480 with fresh prefs, and runs typed commands;
/// a test fails when a script logged an error.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Screen.SetResolution(320, 480, true);
        Application.platform = RuntimePlatform.Android;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Input.acceleration = Vector3.zero;
        Time.timeScale = 1;
        UnityEngine.Random.seed = 7;
        InAppStore.Paid = false;
        Host.Paced = false;
    }

    protected void Start()
    {
        Scenes.Register();
        Application.LoadLevel(0);
        Host.Frames(1);
    }

    /// <summary>From the main menu to a run of the location at the screen's middle.</summary>
    protected void StartRun(bool survival = false)
    {
        Start();
        Run("click Play", "wait 0.1");
        if (survival)
        {
            Run("swipe left", "wait 0.3");
        }
        Run("tap 160 200", "wait 0.1");
    }

    protected void Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            Host.Execute(command);
        }
    }

    protected string Log
    {
        get { return log.ToString(); }
    }

    protected static PersonController Person
    {
        get { return PersonController.Instance; }
    }

    protected static StatsController Stats
    {
        get { return StatsController.Instance; }
    }

    protected static GUI.Control Control(string text)
    {
        return GUI.drawn.FirstOrDefault(c => c.text == text);
    }

    protected static bool Shown(string text)
    {
        return Control(text) != null;
    }

    /// <summary>Pushes a pooled prefab onto the person's stripe, distance ahead.</summary>
    protected static Transform PlaceAhead(string name, float distance)
    {
        var prefab = HidrancesProperties.Instance.obstacles.Concat(ItemsProperties.Instance.obstacles).First(o => o.name == name);
        var person = PersonController.Instance.transform.position;
        var placed = ObjectsPool.Push(prefab.transform, new Vector3(person.x, 0, person.z + distance), Quaternion.identity);
        placed.parent = ObjectsPool.Instance.transform;
        return placed;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Error:", Log);
    }
}
