// The host's part: starts the game, delivers the player's presses and clicks, steps the frames and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Host owns the single simulated frame clock: every command ends with one or more PlayerLoop.Step
/// calls of FrameSeconds each, and no other code here advances time.
/// </summary>
public static class Host {
    /// <summary>
    /// One frame is 0.05 s, so a "wait 1" command becomes 20 frames.
    /// </summary>
    public const float FrameSeconds = 0.05f;

    public static void Start() {
        // The builders must be registered before LoadScene, or there is no "Menu" builder to run.
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        // One frame is stepped before Main prints the first screen.
        PlayerLoop.Step(FrameSeconds);
    }

    // One command: click NAME, down NAME, up NAME, wait SECONDS, call PRESENTER METHOD ARGS...
    public static void Run(string command) {
        // RemoveEmptyEntries keeps doubled spaces from making empty words. A blank command would
        // fail on words[0], but Main never passes one.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every command except wait advances exactly one frame after it is handled, including an
        // unknown command.
        int frames = 1;
        switch (words[0]) {
            case "click":
                Deliver(words[1], true, true);
                break;
            case "down":
                // "down" presses without releasing, so a held control stays held until a later
                // "up".
                Deliver(words[1], true, false);
                break;
            case "up":
                Deliver(words[1], false, true);
                break;
            case "wait":
                // Example: wait 0.12 gives 0.12 / 0.05 = 2.4, which rounds up to 3 frames, and
                // wait 0 is raised to 1 frame. Subtracting 1e-3 stops a quotient that float
                // rounding leaves just above a whole number from gaining an extra frame.
                frames = (int)Math.Max(1, Math.Ceiling(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameSeconds - 1e-3));
                break;
            case "call":
                Call(words[1], words[2], words.Skip(3).ToArray());
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
        for (int i = 0; i < frames; i++) {
            PlayerLoop.Step(FrameSeconds);
        }
    }

    // A press goes to the topmost active object of that name; a click is a press, a release and a click.
    static void Deliver(string name, bool press, bool release) {
        // FindObjectsOfType returns only active objects. When a name is repeated, as btnNext is in
        // MenuView and CarsView, only the last match gets the event.
        Transform target = UnityEngine.Object.FindObjectsOfType<Transform>().LastOrDefault(t => t.name == name);
        if (target == null) {
            Console.WriteLine("no active " + name);
            return;
        }
        // A fresh, empty PointerEventData is used, so handlers get no position or button.
        PointerEventData data = new PointerEventData();
        // Each handler is looked up on its own. An object with only press and release handlers,
        // such as an EventTriggerListener, never gets a click.
        if (press && target.GetComponent<IPointerDownHandler>() != null) {
            target.GetComponent<IPointerDownHandler>().OnPointerDown(data);
        }
        if (release && target.GetComponent<IPointerUpHandler>() != null) {
            target.GetComponent<IPointerUpHandler>().OnPointerUp(data);
        }
        // A click goes out only when the same command both presses and releases.
        if (press && release && target.GetComponent<IPointerClickHandler>() != null) {
            target.GetComponent<IPointerClickHandler>().OnPointerClick(data);
        }
    }

    // A presenter's public method, called as the race code would call it; a Color is given as r,g,b.
    static void Call(string presenter, string method, string[] args) {
        // The presenter must be named by its full type name in the assembly that holds ViewMono;
        // an unknown name leaves type null and the next line throws.
        Type type = typeof(ViewMono).Assembly.GetType(presenter);
        // FlattenHierarchy lets a public static Instance field declared on a base class be found
        // through the derived presenter type.
        object instance = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
        // GetMethod looks the method up by name only, so an overloaded name throws
        // AmbiguousMatchException.
        MethodInfo info = type.GetMethod(method);
        // Example: "1,0,0" parses to 1,0,0, then 1 is appended for alpha, giving Color(1,0,0,1).
        // "1,0,0,0.5" keeps its own alpha because Take(4) drops the appended 1. Other parameter
        // types go through Convert.ChangeType, so "3" becomes an int. Too few args throws.
        object[] values = info.GetParameters().Select((p, i) => p.ParameterType == typeof(Color)
            ? Activator.CreateInstance(typeof(Color), args[i].Split(',').Select(f => (object)float.Parse(f, CultureInfo.InvariantCulture)).Append(1f).Take(4).ToArray())
            : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        info.Invoke(instance, values);
    }

    // Every active panel: its active texts, its active buttons ("-off" when not interactable), fills below 1,
    // colours other than white, and a frame that lies on a button; then the car on show, or the camera, the nitro and the controls held.
    public static string Screen() {
        StringBuilder screen = new StringBuilder("--- state " + GameMgr.Instance.GameState + ", timeScale " + Time.timeScale + "\n");
        // Panels whose objects are inactive are skipped, because FindObjectsOfType leaves them
        // out.
        foreach (ViewMono panel in UnityEngine.Object.FindObjectsOfType<ViewMono>()) {
            screen.Append("[" + panel.name + "]\n");
            // activeInHierarchy also drops children of a hidden parent, such as texts inside a
            // hidden "load".
            Line(screen, "texts", panel.TextDict.Values.Where(t => t.gameObject.activeInHierarchy).Select(t => t.name + "=" + t.text));
            Line(screen, "buttons", panel.ButtonDict.Values.Where(b => b.gameObject.activeInHierarchy).Select(b => b.name + (b.interactable ? "" : "-off")));
            // Each image yields up to three entries: a fill below 1, a non-white colour, and the
            // button it sits on. Missing entries are null and are filtered out below.
            Line(screen, "images", panel.ImgDict.Values.Where(i => i.gameObject.activeInHierarchy).SelectMany(i => new[] {
                i.fillAmount < 1 ? i.name + " fill " + Math.Round(i.fillAmount, 2) : null,
                i.color.Equals(Color.white) ? null : i.name + " " + i.color,
                i.GetComponent<Button>() != null ? null : panel.ButtonDict.Values.Where(b => b.gameObject.activeInHierarchy
                    && b.transform.localPosition.Equals(i.transform.localPosition)).Select(b => i.name + " on " + b.name).FirstOrDefault()
            }).Where(s => s != null));
        }
        GameObject carPos = GameObject.Find("CarPos");
        // CarPos exists only in the menu scene; the first active car model below it is the one
        // reported.
        PlayShare car = carPos == null ? null : carPos.GetComponentsInChildren<PlayShare>(false).FirstOrDefault();
        if (car != null) {
            screen.Append("car: " + car.name + " " + car.bodyMaterial.GetColor("_DiffuseColor") + "\n");
        }
        // Player exists only in race scenes, and Main Camera is assumed to be there whenever
        // Player is.
        GameObject camera = GameObject.Find("Main Camera"), player = GameObject.Find("Player");
        if (player != null) {
            // The camera's parent name shows which camera point GameMgr.SetCameraParent last
            // chose, and "Full" being active shows nitro.
            screen.Append("camera: " + (camera.transform.parent == null ? "-" : camera.transform.parent.name)
                + ", nitro " + (player.transform.Find("Full").gameObject.activeSelf ? "on" : "off") + ", input:"
                + (InputSystem.inputSystem.left ? " left" : "") + (InputSystem.inputSystem.right ? " right" : "")
                + (InputSystem.inputSystem.throttle ? " throttle" : "") + (InputSystem.inputSystem.brake ? " brake" : "") + "\n");
        }
        return screen.ToString();
    }

    static void Line(StringBuilder screen, string label, System.Collections.Generic.IEnumerable<string> items) {
        // A label with no items prints no line at all.
        if (items.Any()) {
            screen.Append("  " + label + ": " + string.Join(" ", items) + "\n");
        }
    }
}

public static class Program {
    public static void Main() {
        bool quit = false;
        // Quitting only sets the flag, so the loop stops before reading the next line. The current
        // command still finishes and its screen is still printed.
        Application.quitting += () => quit = true;
        Host.Start();
        Console.WriteLine(Host.Screen());
        string line;
        // The loop also ends when input reaches end of file.
        while (!quit && (line = Console.ReadLine()) != null) {
            // Blank lines step no frame and print nothing.
            if (line.Trim().Length > 0) {
                Console.WriteLine("> " + line);
                Host.Run(line);
                Console.WriteLine(Host.Screen());
            }
        }
    }
}
