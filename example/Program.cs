// Plays the engine host's part on a console: loads the game's scene, steps frames, feeds taps and
// drags from typed commands, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Each command becomes whole frames at a fixed step, with one pointer whose pressed flag and x are
/// set between frames and held while the frames run.
/// </summary>
public static class Example
{
    /// <summary>
    /// One sixtieth of a second. It is the time passed to every Host.Step, and the divisor that
    /// turns wait seconds into a frame count.
    /// </summary>
    public const float FrameTime = 1f / 60;
    const float ScreenCenterX = 540;
    /// <summary>
    /// A drag is spread over this many pressed frames, so drag 100 moves the pointer 10 px per
    /// frame, from 540 to 640.
    /// </summary>
    const int DragFrames = 10;

    public static void Main(string[] args)
    {
        AdsManager.AdType adType = AdsManager.AdType.UnityAds;
        // With no argument the ad type stays UnityAds. A first argument is matched case-blind, and
        // one that fails to parse ends the program with exit code 2.
        if (args.Length > 0 && !Enum.TryParse(args[0], true, out adType))
        {
            Console.Error.WriteLine("usage: Example [UnityAds|Admob] < commands");
            Environment.Exit(2);
        }
        Load(adType);
        Console.WriteLine(Describe());
        string line;
        // Reads until standard input ends and skips blank lines. Every other line prints Run's
        // message, or the new description when Run returns null.
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine(Run(line) ?? Describe());
            }
        }
        // Preferences are saved once, after the last command.
        PlayerPrefs.Save();
    }

    public static void Load(AdsManager.AdType adType)
    {
        Host.Unload();
        GameScene.Load();
        // The ad type is written after the scene is built and active, but before any frame is
        // stepped.
        GameManager.Instance.gameConfigs.adType = adType;
        // One released frame is stepped so the first description shows the game after a frame has
        // run.
        Frames(1, false, ScreenCenterX);
    }

    // Runs one command; returns a message when it can't.
    public static string Run(string line)
    {
        // A two-word command other than press needs a number in invariant form, such as wait 0.5.
        // The switch key is then the first word plus " _", so wait 0.5 matches case wait _, while
        // tap now matches no case and gets the help text.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        if (words.Length == 2 && words[0] != "press" && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            return "Not a number: " + words[1];
        }
        switch (words.Length == 1 ? words[0] : words[0] + " _")
        {
            case "tap":
                // A tap is one pressed frame and then one released frame at the centre.
                Frames(1, true, ScreenCenterX);
                Frames(1, false, ScreenCenterX);
                return null;
            case "drag _":
                // For example, drag -200 presses at 540, moves through 520, 500 and so on to 340
                // over ten pressed frames, and releases at 340.
                Frames(1, true, ScreenCenterX);
                for (int i = 1; i <= DragFrames; i++)
                {
                    Frames(1, true, ScreenCenterX + number * i / DragFrames);
                }
                Frames(1, false, ScreenCenterX + number);
                return null;
            case "wait _":
                // Seconds are rounded to whole frames, so wait 0.5 steps 30 frames. A wait under
                // half a frame, or a negative one, steps none. The pointer stays released at its
                // last x.
                Frames((int)Math.Round(number / FrameTime), false, Host.pointerPosition.x);
                return null;
            case "press _":
                // Only the buttons FindObjectsOfType returns are searched, by exact name, and the
                // first match wins. Its onClick runs directly, with no pointer, and one frame
                // follows so its effects show.
                var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words[1]);
                if (button == null)
                {
                    return "No button " + words[1] + " is shown";
                }
                button.onClick.Invoke();
                Frames(1, false, Host.pointerPosition.x);
                return null;
            default:
                return "Commands: tap | drag PIXELS | wait SECONDS | press BUTTON";
        }
    }

    /// <summary>
    /// The pointer state is set once for all count frames, and y is always 960.
    /// </summary>
    static void Frames(int count, bool pressed, float x)
    {
        Host.pointerPressed = pressed;
        Host.pointerPosition = new Vector3(x, 960, 0);
        for (int i = 0; i < count; i++)
        {
            Host.Step(FrameTime);
        }
    }

    // The state, the ball's x, each shown Text and each shown Button's sprite.
    public static string Describe()
    {
        var lines = new List<string>
        {
            $"State: {GameManager.Instance.GameState}  Ball x: {BallController.Instance.transform.position.x.ToString("F2", CultureInfo.InvariantCulture)}"
        };
        // Only enabled Texts are listed, each as parent/name, for example HUD/Score: 0.
        lines.AddRange(Object.FindObjectsOfType<Text>().Where(t => t.enabled).Select(t => $"  {t.transform.parent.name}/{t.name}: {t.text}"));
        lines.AddRange(Object.FindObjectsOfType<Button>().Select(b => $"  [{b.name}] sprite: {(b.image.sprite ? b.image.sprite.name : "none")}"));
        return string.Join(Environment.NewLine, lines);
    }
}
