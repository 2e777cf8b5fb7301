// The engine host's part: loads the first scene, runs frames of 1/60 s and feeds typed input, one
// command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Each simulated frame advances this much time, so Run turns seconds into frames: Run(0.5f)
    /// gives Math.Round(0.5 * 60) = 30 frames.
    /// </summary>
    const float FrameTime = 1 / 60f;

    /// <summary>
    /// A one-word command naming one of these keys marks it both held and pressed for exactly one
    /// frame, because Player.Frame clears both sets when the frame ends.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow, ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow,
        ["w"] = KeyCode.W, ["s"] = KeyCode.S, ["a"] = KeyCode.A, ["d"] = KeyCode.D,
        ["back"] = KeyCode.Escape, ["enter"] = KeyCode.Return,
    };

    /// <summary>
    /// Offsets in pixels from the screen centre; with Screen.height 1920, MenuManager's threshold
    /// is 96, so 300 on one axis always reads as a swipe.
    /// </summary>
    static readonly Dictionary<string, Vector2> swipes = new Dictionary<string, Vector2>
    {
        ["up"] = new Vector2(0, 300), ["down"] = new Vector2(0, -300), ["left"] = new Vector2(-300, 0), ["right"] = new Vector2(300, 0),
    };

    public static void Main()
    {
        Start();
        string line;
        // Stops at end of input or once the activity's Quit call has set Player.quit.
        while (!Player.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        Player.Reset();
        Scenes.Register();
        Screen.height = 1920;
        SceneManager.LoadScene(0);
        // LoadScene only queues the scene: the first frame builds it and the next runs its Start,
        // so these 30 frames let it settle before any command.
        Run(0.5f);
    }

    public static void Command(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var center = new Vector2(540, Screen.height / 2);
        if (words.Length == 1 && keys.TryGetValue(words[0], out var key))
        {
            Input.held.Add(key);
            Input.pressed.Add(key);
            Run(FrameTime);
        }
        else if (words.Length == 2 && words[0] == "swipe" && swipes.TryGetValue(words[1], out var offset))
        {
            // Each phase gets its own frame; "swipe right" touches (540, 960), then (690, 960),
            // then (840, 960).
            Touch(TouchPhase.Began, center);
            Touch(TouchPhase.Moved, new Vector2(center.x + offset.x / 2, center.y + offset.y / 2));
            Touch(TouchPhase.Ended, new Vector2(center.x + offset.x, center.y + offset.y));
        }
        else if (words.Length == 1 && words[0] == "tap")
        {
            Touch(TouchPhase.Began, center);
            Touch(TouchPhase.Ended, center);
        }
        else if (words.Length == 2 && words[0] == "click" && GameObject.Find(words[1])?.GetComponent<Button>() is Button button)
        {
            // Find sees only live, active objects, so a hidden button falls through to "unknown
            // command".
            button.onClick.Invoke();
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            Run(seconds);
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
            return;
        }
        // A recognised command is followed by 30 more frames, so scene loads and invokes it
        // triggers finish before the next line; an unknown one returns above and runs none.
        Run(0.5f);
    }

    static void Touch(TouchPhase phase, Vector2 position)
    {
        Input.touches.Add(new Touch { phase = phase, position = position });
        Run(FrameTime);
    }

    static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / FrameTime) && !Player.quit; frame++)
        {
            Player.Frame(FrameTime);
        }
    }
}
