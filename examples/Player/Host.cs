/*
 * Turns typed command lines into frames of the player loop. Execute splits a line and Command
 * dispatches on its first word. Input commands first set an input value (GUI.click, Input.keysDown
 * or Input.touches) and then run frames through Frames, so the next frame sees that input. Frames
 * paces every run against one shared stopwatch and nextFrame. The screen and prefs commands only
 * print.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host's commands: each runs frames of the player loop with the input that it names.
/// </summary>
public static class Host
{
    /// <summary>
    /// Used both to turn the seconds of wait into a frame count and as the pacing rate in Frames.
    /// </summary>
    const int FramesPerSecond = 30;

    static readonly Stopwatch clock = Stopwatch.StartNew();
    /// <summary>
    /// The clock time, in seconds, at which the next frame is due; it is shared by every Frames
    /// call.
    /// </summary>
    static double nextFrame;

    /// <summary>Whether frames are paced on the real clock, 30 a second.</summary>
    public static bool Paced = true;

    /// <summary>Runs one command line; false once the line is quit.</summary>
    public static bool Execute(string line)
    {
        // Empty entries are dropped, so a blank line or a line of spaces gives no words and is
        // ignored.
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        // The arguments are joined again with single spaces, so runs of spaces between them
        // collapse into one.
        var rest = string.Join(" ", words.Skip(1));
        try
        {
            Command(words, rest);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            // Covers numbers that do not parse (FormatException), unknown key names
            // (ArgumentException) and missing arguments, such as tap with one number
            // (IndexOutOfRangeException); the host keeps running.
            Console.WriteLine("Bad command: " + line);
        }
        // This is true for every line except one whose first word is quit, including a quit line
        // with extra words.
        return words[0] != "quit";
    }

    static void Command(string[] words, string rest)
    {
        switch (words[0])
        {
            case "wait":
                // wait 1.5 gives round(45) = 45 frames, while wait 0.01 gives round(0.3) = 0
                // frames and so runs none.
                Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * FramesPerSecond));
                break;
            case "screen":
                PrintScreen();
                break;
            case "click":
                Click(rest);
                break;
            case "tap":
                // tap x y clicks at that screen point for one frame without looking up a control.
                GUI.click = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                Frames(1);
                break;
            case "swipe":
                Swipe(words[1]);
                break;
            case "key":
                // The name is parsed ignoring case, so "key escape" matches KeyCode.Escape.
                Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                Frames(1);
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.All)
                {
                    Console.WriteLine("{0} = {1}", pref.Key, pref.Value);
                }
                break;
            case "quit":
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    public static void Frames(int count)
    {
        // After idle time between commands nextFrame lags the clock; raising it to now keeps the
        // frames from running back to back to catch up.
        nextFrame = Math.Max(nextFrame, clock.Elapsed.TotalSeconds);
        for (var i = 0; i < count; i++)
        {
            PlayerLoop.RunFrame();
            // When unpaced, nextFrame stays at the start time and wait is never positive, so no
            // frame sleeps; when paced, each frame is due 1/30 s after the one before.
            nextFrame += Paced ? 1.0 / FramesPerSecond : 0;
            var wait = nextFrame - clock.Elapsed.TotalSeconds;
            if (wait > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
        }
    }

    /// <summary>Clicks the centre of the Nth control of the last frame named text.</summary>
    static void Click(string text)
    {
        var words = text.Split(' ');
        int number;
        // "click Play 2" targets the second "Play" and "click Play" the first. A label that ends
        // in a number, such as "Level 3", is read as text "Level" and number 3. A single word such
        // as "5" stays the text, with number 1.
        if (words.Length < 2 || !int.TryParse(words.Last(), out number))
        {
            number = 1;
        }
        else
        {
            text = string.Join(" ", words.Take(words.Length - 1));
        }
        // Controls are searched in GUI.drawn order. A number of 0 or less gives Skip a count below
        // one, which skips nothing, so the first match is used.
        var control = GUI.drawn.Where(c => c.text == text).Skip(number - 1).FirstOrDefault();
        if (control == null)
        {
            Console.WriteLine("No control \"{0}\" {1}", text, number);
            return;
        }
        // A rect of (10, 20, 100, 40) gives a click at (60, 40).
        GUI.click = new Vector2(control.rect.x + control.rect.width / 2, control.rect.y + control.rect.height / 2);
        Frames(1);
    }

    /// <summary>A touch from the screen's middle past the swipe distance, then frames to settle.</summary>
    static void Swipe(string direction)
    {
        var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        // The move is a quarter of the screen; on a 320x480 screen, "left" moves (-80, 0). Any
        // word other than left, right or up swipes down.
        var move = direction == "left" ? new Vector2(-Screen.width / 4f, 0) : direction == "right" ? new Vector2(Screen.width / 4f, 0)
            : direction == "up" ? new Vector2(0, Screen.height / 4f) : new Vector2(0, -Screen.height / 4f);
        // Began, Moved and Ended each get a frame of their own, in that order.
        foreach (var touch in new[] {
            new Touch { phase = TouchPhase.Began, position = start },
            new Touch { phase = TouchPhase.Moved, position = start + move, deltaPosition = move },
            new Touch { phase = TouchPhase.Ended, position = start + move } })
        {
            Input.touches = new[] { touch };
            Frames(1);
        }
        // Five more frames run after the touch ends.
        Frames(5);
    }

    static void PrintScreen()
    {
        // Prints the controls drawn in the last frame, then only the GUIText and GUITexture
        // components that are enabled.
        foreach (var control in GUI.drawn)
        {
            Console.WriteLine(control);
        }
        foreach (var text in PlayerLoop.FindAll<GUIText>().Where(t => t.enabled))
        {
            Console.WriteLine("guitext {0} \"{1}\" {2}", text.name, text.text, text.transform.position);
        }
        foreach (var texture in PlayerLoop.FindAll<GUITexture>().Where(t => t.enabled))
        {
            Console.WriteLine("guitexture {0} \"{1}\" {2}", texture.name, texture.texture, texture.transform.position);
        }
    }
}
