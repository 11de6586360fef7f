using System;
using UnityEngine;

/// <summary>
/// Starts the game as the player would: registers the scenes, loads level 0 and runs the typed
/// commands. Options: --prefs FILE (PlayerPrefs read from it and saved to it), --screen WxH,
/// --platform NAME (a RuntimePlatform name; Android by default).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        for (var i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs")
            {
                PlayerPrefs.UseFile(args[i + 1]);
            }
            else if (args[i] == "--screen")
            {
                var size = args[i + 1].Split('x');
                Screen.SetResolution(int.Parse(size[0]), int.Parse(size[1]), true);
            }
            else if (args[i] == "--platform")
            {
                Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
            }
        }
        Scenes.Register();
        Application.LoadLevel(0);
        Host.Frames(1);
        string line;
        while ((line = Console.ReadLine()) != null && Host.Execute(line))
        {
        }
        PlayerPrefs.Save();
    }
}
