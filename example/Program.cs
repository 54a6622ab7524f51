// The start: plays Unity's part. It lays out the scenes (Scenes.cs), runs the frame loop and turns
// the commands typed on standard input, one a line, into taps, keys and tilt.
using System;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // The first scene is built and started before any command is read.
        Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Execute(line);
    }

    // A new run: nothing is left of the last one but the saved PlayerPrefs.
    public static void Start()
    {
        // Reset removes every object, and Register adds the scenes only once, so the build indices
        // are the same in every run.
        Engine.Reset();
        Scenes.Register();
        // This only marks scene 0 as pending; the Frame below builds it.
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string name = words.Length > 1 ? words[1] : null;
        // Every command but show names an object, a key or a number; numbers follow it.
        bool numbersOnly = words[0] == "tilt" || words[0] == "wait";
        // && binds before ||, so a line becomes help in three cases: a missing name outside show,
        // a word that is not a number (from the second word on for tilt and wait, from the third
        // for other commands), or a key that is no KeyCode. For example, "click Play x" fails on
        // x.
        if (name == null && words[0] != "show" || !words.Skip(numbersOnly ? 1 : 2).All(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
            || words[0] == "key" && !Enum.TryParse(name, out KeyCode _))
            words[0] = "help";
        float[] numbers = words.Skip(2).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        switch (words[0])
        {
            case "click":
                Tap(name, true, true, numbers);
                break;
            case "down":
                Tap(name, true, false, numbers);
                break;
            case "up":
                Tap(name, false, true, numbers);
                break;
            case "drag":
                GameObject dragged = GameObject.Find(name);
                if (dragged == null) { Console.WriteLine("no active object " + name); return; }
                // Drag reaches every IDragHandler on the object and sends no down or up.
                foreach (IDragHandler handler in dragged.GetComponents<IDragHandler>())
                    handler.OnDrag(PointerAt(dragged, numbers));
                break;
            case "key":
                Input.ReleaseKey(Enum.Parse<KeyCode>(name));
                break;
            case "tilt":
                // Only the x axis is set; y and z go back to zero.
                Input.acceleration = new Vector3(float.Parse(name, CultureInfo.InvariantCulture), 0, 0);
                break;
            case "wait":
                // The frame count is seconds over fixedDeltaTime, rounded, less the one Frame at
                // the end. At 0.02, wait 1 runs 49 frames here plus that 1.
                for (int i = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) / Time.fixedDeltaTime); i > 1; i--)
                    Engine.Frame();
                break;
            case "show":
                Show(name);
                break;
            default:
                // Help returns before the Frame below, so a rejected line advances no time.
                Console.WriteLine("commands: click NAME, down NAME [X Y], up NAME [X Y], drag NAME X Y, key Escape, tilt X, wait SECONDS, show [NAME]");
                return;
        }
        Engine.Frame();
    }

    /// <summary>
    /// Exactly two numbers set the position; any other count takes the object's position and drops
    /// its z.
    /// </summary>
    static PointerEventData PointerAt(GameObject target, float[] point) => new PointerEventData
    {
        position = point.Length == 2 ? new Vector2(point[0], point[1]) : (Vector2)target.transform.position
    };

    // A finger pressed and lifted on the object, then the Button's click when both were asked for.
    static void Tap(string name, bool press, bool release, float[] point)
    {
        // Find sees only objects that are active in the hierarchy.
        GameObject target = GameObject.Find(name);
        if (target == null) { Console.WriteLine("no active object " + name); return; }
        PointerEventData data = PointerAt(target, point);
        if (press)
            foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
                handler.OnPointerDown(data);
        if (release)
            foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
                handler.OnPointerUp(data);
        // onClick fires only for click, and only after the down and up handlers.
        if (press && release)
            target.GetComponent<Button>()?.onClick.Invoke();
    }

    static void Show(string name)
    {
        if (name == null)
        {
            // Without a name, show prints the scene and GlobalObserver's cash.
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", cash " + GlobalObserver.inst.Cash);
            return;
        }
        // Inactive objects are searched too; ordering by !activeInHierarchy puts active ones
        // first.
        GameObject go = Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        if (go == null) { Console.WriteLine("no object " + name); return; }
        Console.WriteLine($"{name}: active {go.activeInHierarchy}, position {go.transform.position}, angles {go.transform.eulerAngles}");
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Only public fields and indexer-free properties declared by the component's own class
            // are listed, so inherited members such as enabled are left out.
            var values = c.GetType().GetFields().Where(f => f.DeclaringType == c.GetType()).Select(f => f.Name + " " + Value(f.GetValue(c)))
                .Concat(c.GetType().GetProperties().Where(p => p.DeclaringType == c.GetType() && p.GetIndexParameters().Length == 0).Select(p => p.Name + " " + Value(p.GetValue(c))));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
        }
    }

    /// <summary>
    /// A Unity object prints its name, or none once destroyed; a collection prints its count, as
    /// [3]; anything else prints its invariant-culture text.
    /// </summary>
    static string Value(object value) => value is UnityEngine.Object o ? (o ? o.name : "none")
        : value is System.Collections.ICollection list ? "[" + list.Count + "]" : Convert.ToString(value, CultureInfo.InvariantCulture) ?? "none";
}
