/*
 * Runs the game from a console. Main starts the engine host with a prefs file, registers the scene
 * builders, requests the "preloader" scene and runs one frame. It then passes each line of
 * standard input to Command until input ends. Command turns the words into simulated input and
 * runs one frame afterwards. Blank lines, "wait", "screen" and unknown words return before that
 * frame. Find and Print walk the active objects of every loaded scene in the same depth-first
 * order, so the N in "tap NAME N" counts objects in the order that "screen" prints them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: the engine's part and no more. It registers the scenes, loads "preloader" first as a
/// build loads its first scene, runs frames, and reads one command a line from standard input.
/// </summary>
public static class Program
{
    /// <summary>
    /// Usage text, printed for an unknown command word and for a command with missing or malformed
    /// arguments.
    /// </summary>
    public const string Commands = "commands: tap NAME [N] | drag NAME PIXELS | swipe NAME | anim NAME EVENT | wait SECONDS | screen";

    public static void Main()
    {
        Start("playerprefs.txt");
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    public static void Start(string prefsFile)
    {
        EngineHost.Reset(prefsFile);
        Scenes.Register();
        SceneManager.LoadSceneAsync("preloader", LoadSceneMode.Additive);
        EngineHost.Frame();
    }

    /// <summary>Runs one command, then one frame (wait runs its own).</summary>
    public static void Command(string line)
    {
        // RemoveEmptyEntries makes runs of spaces harmless. A blank or all-space line gives zero
        // words and returns at once, with no echo and no frame.
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Echoes the normalised words, so "tap   Play" prints "> tap Play".
        Console.WriteLine("> " + string.Join(" ", w));
        try
        {
            switch (w[0])
            {
                case "tap":
                    // A tap is sent as a zero offset, and drag below reuses Tap with a horizontal
                    // offset. With no count the first match is taken; "tap Retry 2" takes the
                    // second active Retry in screen order.
                    EngineHost.Tap(Find(w[1], w.Length > 2 ? int.Parse(w[2]) : 1), new Vector2(0, 0));
                    break;
                case "drag":
                    // PIXELS is parsed with the invariant culture, so "12.5" reads the same under
                    // any locale. Only x is set, so a drag is always horizontal.
                    EngineHost.Tap(Find(w[1], 1), new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), 0));
                    break;
                case "swipe":
                    // If NAME has no Gesture, the NullReferenceException that results is caught
                    // below and prints the usage text.
                    Find(w[1], 1).GetComponent<Gesture>().Swipe();
                    break;
                case "anim":
                    // Calls the method named EVENT on the object's scripts, the way an animation
                    // event reaches them.
                    Find(w[1], 1).SendMessage(w[2]);
                    break;
                case "wait":
                    // Returns before the frame at the end, because Run advances time itself.
                    EngineHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                    return;
                case "screen":
                    // Lists every loaded scene by index with its active tree, then returns without
                    // a frame, so looking at the screen never advances the game.
                    for (int i = 0; i < SceneManager.sceneCount; i++)
                    {
                        Console.WriteLine("== " + SceneManager.GetSceneAt(i).name);
                        foreach (GameObject root in EngineHost.Roots(SceneManager.GetSceneAt(i))) Print(root, 0);
                    }
                    return;
                default:
                    Console.WriteLine(Commands);
                    return;
            }
        }
        catch (InvalidOperationException)
        {
            // Find's First throws this when fewer than N active objects have the name, for example
            // "tap Retry 3" while two Retry buttons show.
            Console.WriteLine("nothing named " + w[1] + " is on the screen");
        }
        catch (Exception e) when (e is NullReferenceException || e is IndexOutOfRangeException || e is FormatException)
        {
            // Catches a missing word (IndexOutOfRange on w[1] or w[2]), a bad number (Format) and
            // a missing component (NullReference). Any other exception leaves Command and ends
            // Main.
            Console.WriteLine(Commands);
        }
        // Also reached after a handled error, so a failed tap or drag still advances one frame.
        EngineHost.Frame();
    }

    /// <summary>The Nth active object with that name, scene by scene, as the screen lists them.</summary>
    public static GameObject Find(string name, int n)
    {
        // Skip(n - 1) with n = 2 drops the first match and First takes the next. An n of 0 or less
        // skips nothing and acts like 1.
        return Enumerable.Range(0, SceneManager.sceneCount)
            .SelectMany(i => EngineHost.Roots(SceneManager.GetSceneAt(i)).SelectMany(Active))
            .Where(o => o.name == name).Skip(n - 1).First();
    }

    private static IEnumerable<GameObject> Active(GameObject go)
    {
        // An inactive object hides its whole subtree, even children whose own activeSelf is true.
        // Print prunes the same way, so Find counts only what the screen shows.
        if (!go.activeSelf) return new GameObject[0];
        return new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Active(go.transform.GetChild(i).gameObject)));
    }

    private static void Print(GameObject go, int depth)
    {
        if (!go.activeSelf) return;
        // Two spaces per level, so a grandchild of a root starts with four spaces.
        string line = new string(' ', depth * 2) + go.name;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Slider slider = go.GetComponent<Slider>();
        Button button = go.GetComponent<Button>();
        // The components convert to bool as Unity objects, so a missing component adds nothing to
        // the line.
        if (text) line += " \"" + text.text + "\"";
        if (image && image.sprite) line += " [" + image.sprite.name + "]";
        // Shown only below 1, so a full image prints no fill. A bar at a quarter prints
        // "LoadingBar fill 0.25".
        if (image && image.fillAmount < 1) line += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        if (image && image.color.a < 1) line += " alpha " + image.color.a.ToString("0.00", CultureInfo.InvariantCulture);
        if (slider) line += " value " + slider.value.ToString(CultureInfo.InvariantCulture);
        if (button && !button.interactable) line += " (can't tap)";
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++) Print(go.transform.GetChild(i).gameObject, depth + 1);
    }
}
