/*
 * Drives the game without a player loop. Start registers the scenes, queues LandingScene and runs
 * the first frame, in which that scene is built, woken and started, so Run and Screen must come
 * after it. Run turns a command into clicks, key presses or touches that Input holds for the next
 * frame, advances frames at Step, and ends each accepted command with one more frame. Screen then
 * lists the scene name and every shown, non-transparent Text and Image.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: runs the frames at a fixed step from LandingScene, takes the typed
/// commands and tells what the screen shows.
/// </summary>
public static class Host {

    /// <summary>
    /// Seconds per frame, so 50 frames make one second of game time.
    /// </summary>
    public const float Step = 0.02f;

    public static void Start () {
        // Set before any scene is built, because MainCamera in Scenes reads it to size the camera.
        UnityEngine.Screen.height = 1920;
        Scenes.Register ();
        // The load is only queued here; the frame below runs it, then Awake, Start and Update in
        // that same frame.
        SceneManager.LoadSceneAsync ("LandingScene");
        Engine.Frame (Step);
    }

    /// <summary>
    /// Runs one command: click NAME, wait SECONDS, key KEY, tap X Y, swipe X1 Y1 X2 Y2 (screen pixels
    /// from the bottom left) or drag NAME DX. Returns what went wrong, or an empty string.
    /// </summary>
    public static string Run (string command) {
        string[] words = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the command is parsed with invariant culture, and a word that is no
        // number becomes NaN, which the guards reject where a number is needed. For drag the name
        // takes slot 0, so DX is numbers[1].
        float[] numbers = words.Skip (1).Select (w => float.TryParse (w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray ();
        switch (words.FirstOrDefault ()) {
            // A command whose guard fails falls to default and gets the usage line.
            case "click" when words.Length == 2:
                // A button that OnScreen puts outside the screen's width is not found by name.
                Button button = UnityEngine.Object.FindObjectsOfType<Button> ().FirstOrDefault (b => b.name == words[1] && OnScreen (b.transform));
                if (button == null) {
                    return "No shown button is named " + words[1] + ".";
                }
                button.Click ();
                break;
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                // Runs one frame fewer than the rounded count, since the frame after the switch
                // makes the last. wait 1 gives 50 frames, and wait 0.01 rounds 0.5 to the even 0,
                // so it still gives one.
                for (int i = (int)Math.Round (numbers[0] / Step); i > 1; i--) {
                    Engine.Frame (Step);
                }
                break;
            case "key" when words.Length == 2 && Enum.TryParse (words[1], out KeyCode key):
                Input.PressKey (key);
                break;
            // Each Touch runs its own frame, so Began and Ended reach the scripts in separate
            // frames.
            case "tap" when numbers.Length == 2 && !numbers.Contains (float.NaN):
                Touch (TouchPhase.Began, numbers[0], numbers[1]);
                Touch (TouchPhase.Ended, numbers[0], numbers[1]);
                break;
            case "swipe" when numbers.Length == 4 && !numbers.Contains (float.NaN):
                Touch (TouchPhase.Began, numbers[0], numbers[1]);
                Touch (TouchPhase.Moved, numbers[2], numbers[3]);
                Touch (TouchPhase.Ended, numbers[2], numbers[3]);
                break;
            case "drag" when words.Length == 3 && !float.IsNaN (numbers[1]):
                OptionScrollController list = UnityEngine.Object.FindObjectsOfType<OptionScrollController> ().FirstOrDefault (l => l.name == words[1]);
                if (list == null) {
                    return "No shown option list is named " + words[1] + ".";
                }
                // The content moves DX in x between StartDrag and EndDrag, with one frame between
                // them so the controller runs while the drag is on.
                list.StartDrag ();
                list.optionScroll.anchoredPosition = new Vector2 (list.optionScroll.anchoredPosition.x + numbers[1], list.optionScroll.anchoredPosition.y);
                Engine.Frame (Step);
                list.EndDrag ();
                break;
            default:
                return "Commands: click NAME, wait SECONDS, key Escape, tap X Y, swipe X1 Y1 X2 Y2, drag NAME DX.";
        }
        Engine.Frame (Step);
        return string.Empty;
    }

    /// <summary>The scene's name, then each shown text and image, with its colour.</summary>
    public static string Screen () {
        StringBuilder screen = new StringBuilder ("[" + SceneManager.sceneName + "]\n");
        foreach (MonoBehaviour c in UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ().Where (c => OnScreen (c.transform))) {
            // Empty texts and fully transparent texts or images are left out.
            if (c is Text text && text.text != string.Empty && text.color.a > 0f) {
                screen.Append ($"  {Path (c.transform)} \"{text.text}\" {Name (text.color)}\n");
            } else if (c is Image image && image.color.a > 0f) {
                string sprite = image.sprite == null ? string.Empty : " <" + image.sprite.name + ">";
                // A missing Button gives null, which is not false, so only a non-interactable
                // button is marked.
                string disabled = c.GetComponent<Button> ()?.interactable == false ? " (disabled)" : string.Empty;
                screen.Append ($"  {Path (c.transform)}{sprite} {Name (image.color)}{disabled}\n");
            }
        }
        return screen.ToString ();
    }

    /// <summary>Whether its centre lies inside the screen's width.</summary>
    static bool OnScreen (Transform t) {
        // With Width 1080 the bound is 539.5, so a panel at x 1080 or the menu at -540 counts as
        // off screen.
        return Math.Abs (t.position.x) < Scenes.Width / 2 - 0.5f;
    }

    static void Touch (TouchPhase phase, float x, float y) {
        Input.AddTouch (new Touch { phase = phase, position = new Vector2 (x, y) });
        Engine.Frame (Step);
    }

    static string Path (Transform t) {
        return t.parent == null ? t.name : Path (t.parent) + "/" + t.name;
    }

    static string Name (Color c) {
        // Only exact component values get a word; any other colour prints with two decimals, as
        // 0.25 gives 0.25.
        string rgb = (c.r, c.g, c.b) switch {
            (0f, 0f, 0f) => "black",
            (1f, 1f, 1f) => "white",
            (0.5f, 0.5f, 0.5f) => "gray",
            (0f, 0f, 1f) => "blue",
            _ => FormattableString.Invariant ($"rgb({c.r:0.00}, {c.g:0.00}, {c.b:0.00})"),
        };
        // Alpha below 1 is added as a percentage: 0.5 gives 50%.
        return c.a < 1f ? FormattableString.Invariant ($"{rgb} {c.a:0%}") : rgb;
    }
}
