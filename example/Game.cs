// The start: registers the scenes in build order, opens the first (or the one named) and reads typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// The only key names the hold command accepts; the not-a-command message lists them too.
    /// </summary>
    static readonly string[] Keys = { "a", "d", "PauseButton", "ResumeButton", "Rate" };
    /// <summary>
    /// Keeps Scenes.Register to one call: SceneManager.AddScene appends, so a second call would add
    /// all 34 scenes again with build indices 34 to 67.
    /// </summary>
    static bool registered;

    public static void Main(string[] args)
    {
        // With no arguments, "main2" opens. Arguments are joined with single spaces, so Level and
        // 3 open "Level 3". An unknown name ends the program before any command is read.
        if (!Open(args.Length > 0 ? string.Join(" ", args) : "main2"))
        {
            return;
        }
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    // Opens a scene as pressing Play in the editor does: a new run, with game time at zero.
    public static bool Open(string scene)
    {
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        // Resetting quit, time and time scale keeps a new run from inheriting a paused time scale
        // of 0 or an earlier quit.
        Engine.quit = false;
        Time.time = 0;
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
        // LoadScene only queues the scene. LoadPending builds it now and runs Awake and Start, and
        // returns false when nothing was queued, as after a name that is not registered.
        return Engine.LoadPending();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = string.Join(" ", words);
        if (words.Length > 1 && words[0] == "click")
        {
            // Splitting and rejoining collapse repeated spaces, so "click   Main   menu" becomes
            // "click Main menu", and Substring(6) leaves the name "Main menu".
            Click(command.Substring(6));
        }
        else if (words.Length == 3 && words[0] == "hold" && Keys.Contains(words[1]) && int.TryParse(words[2], out int held) && held > 0)
        {
            // The key is down only on the first frame and held for all N frames: hold a 3 gives
            // one frame with a both down and held, then two frames with it held only.
            Input.held.Add(words[1]);
            Input.down.Add(words[1]);
            Frames(1);
            Input.down.Clear();
            Frames(held - 1);
            Input.held.Clear();
        }
        else if (words.Length == 3 && words[0] == "touch" && float.TryParse(words[1], out float x) && int.TryParse(words[2], out int touched) && touched > 0)
        {
            Input.touches = new[] { new Touch { position = new Vector2(x, 0) } };
            Frames(touched);
            Input.touches = new Touch[0];
        }
        else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out int frames) && frames > 0)
        {
            Frames(frames);
        }
        else if (command == "show")
        {
            Show();
        }
        else if (words.Length > 0)
        {
            Console.WriteLine("Not a command: '" + command + "' (click NAME, hold KEY N, touch X N, wait N, show; keys: " + string.Join(", ", Keys) + ")");
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quit; i++)
        {
            Engine.Frame();
        }
    }

    static void Click(string name)
    {
        // Searches all objects, inactive ones too, so a button that exists but is inactive is
        // reported as hidden rather than missing.
        Button button = Engine.objects.Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.gameObject.name == name);
        if (button == null || !button.gameObject.activeInHierarchy || !button.interactable)
        {
            // A button that is both inactive and not interactable is reported as locked.
            Console.WriteLine("Can't click '" + name + "': " + (button == null ? "no such button here" : button.interactable ? "hidden" : "locked"));
            return;
        }
        // The click runs inside one frame, after FixedUpdate and the physics step and before
        // Update.
        Engine.Frame(button.onClick);
    }

    static void Show()
    {
        Scene scene = SceneManager.GetActiveScene();
        List<GameObject> live = Engine.Live();
        Console.WriteLine($"Scene {scene.name} (build index {scene.buildIndex}), time {Time.time:0.00}, time scale {Time.timeScale}");
        GameObject cube = Engine.objects.Find(o => o.tag == "Player");
        if (cube != null)
        {
            Rigidbody rb = cube.GetComponent<Rigidbody>();
            string worn = string.Join(", ", cube.transform.children.Select(c => c.gameObject).Where(c => c.activeInHierarchy).Select(c => c.name));
            Console.WriteLine(cube.activeInHierarchy
                ? $"Cube at {rb.position}, velocity {rb.velocity}, spin {rb.angularVelocity.magnitude:0.0}, drag {rb.drag}, material {cube.GetComponent<Renderer>().material?.name}, wearing [{worn}]"
                : "Cube hidden");
        }
        List(live, "Camera", o => o.name == "Main Camera", o => "at " + o.transform.position);
        // Counts live objects still named Cube; the player cube is renamed Player and never
        // counts.
        int pieces = live.Count(o => o.name == "Cube");
        if (pieces > 0)
        {
            Console.WriteLine("Pieces: " + pieces);
        }
        List(live, "Obstacles", o => o.tag == "Obstacle", o => o.transform.position + " " + o.GetComponent<Renderer>().material.name);
        List(live, "Tiles", o => o.name.StartsWith("Tile "), o => "at " + o.transform.position.z);
        List(live, "Panels", o => o.tag == "Panel", o => "");
        List(live, "Texts", o => o.GetComponent<Text>() is Text t && t.enabled && t.text != "", o => "'" + o.GetComponent<Text>().text + "'");
        List(Engine.objects, "Buttons", o => o.GetComponent<Button>() != null,
            o => !o.activeInHierarchy ? "(hidden)" : o.GetComponent<Button>().interactable ? "" : "(locked)");
        Console.WriteLine("Prefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
    }

    static void List(List<GameObject> objects, string title, Func<GameObject, bool> which, Func<GameObject, string> detail)
    {
        // Trim drops the trailing space when the detail is empty, so a match prints just its name;
        // when nothing matches, the whole line is left out.
        string found = string.Join(", ", objects.Where(which).Select(o => (o.name + " " + detail(o)).Trim()));
        if (found != "")
        {
            Console.WriteLine(title + ": " + found);
        }
    }
}
