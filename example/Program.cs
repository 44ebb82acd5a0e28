// The start, playing the engine's part: loads the first scene, then takes typed commands (one a
// line) for frames, touches, contacts, the accelerometer and focus, and after each prints what it
// changed on screen. The first argument is the data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Last printed screen, from each shown object to its one-line description; PrintChanges
    /// compares the new screen against it and then replaces it, so output after a command shows
    /// only what that command changed.
    /// </summary>
    static Dictionary<GameObject, string> s_Screen = new Dictionary<GameObject, string>();

    static void Main(string[] args)
    {
        // The invariant culture keeps the command numbers read by float.Parse and the printed
        // floats and vectors in one format, with a point as the decimal mark, whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Without an argument, the data goes to a DrivingSchool folder under the local application
        // data folder; the folder is created if needed before any scene can read or write it.
        Application.persistentDataPath = args.Length > 0 ? args[0]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DrivingSchool");
        Directory.CreateDirectory(Application.persistentDataPath);
        Scenes.Register();
        Engine.Load(Scenes.First);
        // s_Screen is still empty here, so this first call prints every line of the starting
        // scene.
        PrintChanges();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Blank or all-space lines split into nothing; they are skipped without an echo or a
            // frame.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                Console.WriteLine("> " + line);
                Run(words);
                PrintChanges();
            }
        }
    }

    static void Run(string[] a)
    {
        // Commands that need no on-screen target come first and return. "show" prints the whole
        // screen, and the PrintChanges that follows then finds nothing new, because no frame has
        // run.
        switch (a[0])
        {
            case "wait":
                Frames(float.Parse(a[1]));
                return;
            case "fps":
                // The same rate sets the frame length in Engine.Frame and the frame count in
                // FrameCount; 0 falls back to 60 in both.
                Time.captureFramerate = int.Parse(a[1]);
                return;
            case "tilt":
                Input.acceleration = new Vector3(float.Parse(a[1]), float.Parse(a[2]), float.Parse(a[3]));
                return;
            case "focus":
                // Only the word "on" gives true; any other word sends false. One frame then runs
                // so the behaviours can react.
                Engine.SendAll("OnApplicationFocus", a[1] == "on");
                Engine.Frame();
                return;
            case "show":
                Screen().ForEach(p => Console.WriteLine("  " + p.Value));
                return;
        }
        // Every other command needs a[1] to name an uncovered object on screen; Touchable prints
        // why it refuses. A one-word command not listed above ends here with no message.
        GameObject target = a.Length > 1 ? Touchable(a[1]) : null;
        if (target == null)
        {
            return;
        }
        // The pointer sits at the target's world position. Touchable tests this same point for
        // covers.
        PointerEventData data = new PointerEventData { position = target.transform.position };
        switch (a[0])
        {
            case "tap":
                Each<IPointerDownHandler>(target, h => h.OnPointerDown(data));
                Each<IPointerUpHandler>(target, h => h.OnPointerUp(data));
                Each<IPointerClickHandler>(target, h => h.OnPointerClick(data));
                target.GetComponent<Button>()?.onClick.Invoke();
                // Outside a group a tap flips the toggle (on becomes off); inside a group it only
                // ever sets it on.
                Toggle toggle = target.GetComponent<Toggle>();
                if (toggle != null)
                {
                    // In a group one toggle always stays on.
                    toggle.isOn = toggle.group != null || !toggle.isOn;
                }
                break;
            case "press":
                Each<IPointerDownHandler>(target, h => h.OnPointerDown(data));
                break;
            case "release":
                Each<IPointerUpHandler>(target, h => h.OnPointerUp(data));
                break;
            case "drag":
                // Takes hold above the centre, then moves by DX, DY.
                data.position += new Vector2(0, 100);
                Each<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
                data.delta = new Vector2(float.Parse(a[2]), float.Parse(a[3]));
                data.position += data.delta;
                Each<IDragHandler>(target, h => h.OnDrag(data));
                // A frame passes between OnDrag and OnEndDrag, so each Update sees the held state
                // once before the release.
                Engine.Frame();
                Each<IEndDragHandler>(target, h => h.OnEndDrag(data));
                break;
            case "hit":
            case "stay":
                // a[2] is found by name anywhere, active or not, with no cover test. Only a[1]
                // must be touchable and have an enabled collider.
                Collider collider = target.GetComponent<Collider>();
                Collider part = GameObject.Find(a[2])?.GetComponent<Collider>();
                if (collider == null || !collider.enabled || part == null)
                {
                    Console.WriteLine(a[2] + " touches nothing at " + a[1]);
                    return;
                }
                // A solid collider gets a single OnCollisionEnter; "stay" then ignores its
                // seconds.
                if (!collider.isTrigger)
                {
                    target.SendMessage("OnCollisionEnter", new Collision { collider = part });
                    break;
                }
                target.SendMessage("OnTriggerEnter", part);
                // For "hit" the count is 0 and only OnTriggerEnter is sent. "stay X Y 2" at 60 fps
                // runs 120 frames, each followed by OnTriggerStay, and stops early once anything
                // disables the collider.
                for (int i = a[0] == "stay" ? FrameCount(float.Parse(a[3])) : 0; i > 0 && collider.enabled; i--)
                {
                    Engine.Frame();
                    if (collider.enabled)
                    {
                        target.SendMessage("OnTriggerStay", part);
                    }
                }
                break;
            default:
                Console.WriteLine("unknown command " + a[0]);
                return;
        }
        // All target commands except an unknown word end with one more frame.
        Engine.Frame();
    }

    static int FrameCount(float seconds)
    {
        // Seconds become whole frames with Math.Round, which rounds halves to even: 0.5 s at 30
        // fps gives 15 frames, and 0.025 s at 60 fps gives 1.5, so 2.
        return (int)Math.Round(seconds * (Time.captureFramerate > 0 ? Time.captureFramerate : 60));
    }

    static void Frames(float seconds)
    {
        for (int i = FrameCount(seconds); i > 0; i--)
        {
            Engine.Frame();
        }
    }

    static void Each<T>(GameObject target, Action<T> send)
    {
        // With an interface for T, this reaches every component on the object that implements it,
        // in component order; with none, nothing is called.
        Array.ForEach(target.GetComponents<T>(), send);
    }

    /// <summary>An object on screen that no image drawn after it covers.</summary>
    static GameObject Touchable(string name)
    {
        // Hierarchy order stands for draw order, so only objects listed after the target can cover
        // it. A cover needs an enabled Image that takes raycasts, and its rect, taken relative to
        // the cover's own position, must contain the target's position. For example, a stage
        // blocker with rect (-400, -240, 800, 480) covers a level button 360 to its left.
        List<GameObject> shown = Screen().Select(p => p.Key).ToList();
        int index = shown.FindIndex(o => o.name == name);
        if (index < 0)
        {
            Console.WriteLine(name + " is not on screen");
            return null;
        }
        GameObject target = shown[index];
        GameObject cover = shown.Skip(index + 1).FirstOrDefault(o => o.GetComponent<Image>() is Image image && image.enabled && image.raycastTarget
            && o.GetComponent<RectTransform>().rect.Contains(target.transform.position - o.transform.position));
        if (cover != null)
        {
            Console.WriteLine(name + " is covered by " + cover.name);
            return null;
        }
        return target;
    }

    static void PrintChanges()
    {
        // New or changed descriptions are printed whole. Objects no longer listed, because they
        // were destroyed or deactivated, are printed as "- name".
        List<KeyValuePair<GameObject, string>> now = Screen();
        foreach (KeyValuePair<GameObject, string> p in now)
        {
            if (!s_Screen.TryGetValue(p.Key, out string before) || before != p.Value)
            {
                Console.WriteLine("  " + p.Value);
            }
        }
        // The old keys can be destroyed objects; only their names are read here.
        foreach (GameObject gone in s_Screen.Keys.Except(now.Select(p => p.Key)))
        {
            Console.WriteLine("  - " + gone.name);
        }
        s_Screen = now.ToDictionary(p => p.Key, p => p.Value);
    }

    /// <summary>Every active object in hierarchy order, one line each.</summary>
    static List<KeyValuePair<GameObject, string>> Screen()
    {
        List<KeyValuePair<GameObject, string>> lines = new List<KeyValuePair<GameObject, string>>();
        // Each root is walked depth-first, so children follow their parent and siblings keep their
        // index order.
        foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
        {
            Walk(root, lines);
        }
        return lines;
    }

    static void Walk(Transform transform, List<KeyValuePair<GameObject, string>> lines)
    {
        // An inactive object is left out together with its whole subtree, because Walk does not
        // descend into it.
        if (transform.gameObject.activeSelf)
        {
            lines.Add(new KeyValuePair<GameObject, string>(transform.gameObject, Describe(transform.gameObject)));
            for (int i = 0; i < transform.childCount; i++)
            {
                Walk(transform.GetChild(i), lines);
            }
        }
    }

    static string Describe(GameObject gameObject)
    {
        string line = gameObject.name;
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            switch (component)
            {
                case Text text:
                    // Newlines are escaped so that each object stays on one output line.
                    line += text.enabled ? " \"" + text.text.Replace("\n", "\\n") + "\"" : " (text hidden)";
                    break;
                case Image image:
                    line += image.enabled ? " " + image.color : " (image hidden)";
                    break;
                case Slider slider:
                    line += " slider " + slider.value.ToString("0.00");
                    break;
                case Toggle toggle:
                    line += toggle.isOn ? " [on]" : " [off]";
                    break;
                case Camera camera:
                    line += " depth texture " + camera.depthTextureMode;
                    break;
                case EVP.VehicleStandardInput car:
                    line += $" steer {car.m_Steer:0.00} throttle {car.m_Throttle:0.00} brake {car.m_Brake:0.00} handbrake {car.m_Handbrake:0.00}";
                    break;
            }
            // Disabled behaviours are flagged by type name, except Graphics, whose hidden state
            // the Text and Image cases already print.
            if (component is Behaviour behaviour && !behaviour.enabled && !(component is Graphic))
            {
                line += " (" + component.GetType().Name + " off)";
            }
        }
        // Position is shown only when nonzero. Facing is shown only when local forward has z under
        // 0.9999, that is, when it is turned more than about 0.8 degrees.
        if (gameObject.transform.localPosition.sqrMagnitude > 0)
        {
            line += " at " + gameObject.transform.localPosition;
        }
        Vector3 facing = gameObject.transform.localRotation * new Vector3(0, 0, 1);
        if (facing.z < 0.9999f)
        {
            line += " facing " + facing;
        }
        return line;
    }
}
