// The engine's part of a run: loads scenes, runs frames of 1/30 s and turns typed commands into
// what Unity's input, UI events, animation events and physics triggers would do.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game
{
    /// <summary>
    /// Length of each frame the host runs, in unscaled seconds; the wait command turns seconds into
    /// a count of these.
    /// </summary>
    public const float Step = 1f / 30;

    /// <summary>
    /// Clears what an earlier Game left in the engine's static state, then routes every scene build
    /// through Scenes.Build, both for Load here and for a later scene change the engine performs.
    /// </summary>
    public Game()
    {
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
    }

    /// <summary>Builds the scene and runs its first frame.</summary>
    public void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame(Step);
    }

    public void Do(string line)
    {
        // Runs of spaces give no empty words, and a blank line gives none at all, which the null
        // case below ignores.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only the third word reaches call, trigger and slider; words after it are dropped except
        // by pref.
        string arg = words.Length > 2 ? words[2] : null;
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // Seconds become whole frames: 1 gives 30 frames, 0.1 gives 3, and anything under
                // half a frame, such as 0.01, rounds to 0 and runs no frame.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step); i > 0; i--)
                {
                    Engine.Frame(Step);
                }
                break;
            case "key":
                // Key names match without regard to case, so "space" gives KeyCode.Space; the
                // press is only queued, and scripts see it during the next frame, so a wait has to
                // follow.
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "call":
                Call(words[1], arg);
                break;
            case "trigger":
                // Sends OnTriggerEnter to every script on the first named object, with the second
                // object's Collider as the argument, or null if that object has none.
                Named(words[1]).SendMessage("OnTriggerEnter", Named(arg).GetComponent<Collider>());
                break;
            case "slider":
                Named(words[1]).GetComponent<Slider>().value = float.Parse(arg, CultureInfo.InvariantCulture);
                break;
            case "pref":
                // The value is the rest of the line rejoined with single spaces, so a saved string
                // may contain spaces.
                Pref(words[1], string.Join(" ", words.Skip(2)));
                break;
            case "show":
                Show(words.Length > 1 ? Named(words[1]) : null);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// The first parse that succeeds decides the type: "3" is saved as an int, "2.5" as a float and
    /// "easy" as a string.
    /// </summary>
    static void Pref(string key, string value)
    {
        int i;
        float f;
        if (int.TryParse(value, out i))
        {
            PlayerPrefs.SetInt(key, i);
        }
        else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
        {
            PlayerPrefs.SetFloat(key, f);
        }
        else
        {
            PlayerPrefs.SetString(key, value);
        }
    }

    /// <summary>Calls Type.method on the scene's active component of that type, as a button or animation event does.</summary>
    static void Call(string what, string arg)
    {
        // The part before the first dot must be a type name in the assembly that holds GamePlay,
        // and the part after it names the method.
        string[] parts = what.Split('.');
        Type type = typeof(GamePlay).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no script named " + parts[0]);
        // Only a component on an active object is found, so a script on a hidden panel cannot be
        // called until that panel is shown.
        var target = (MonoBehaviour)UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + parts[0]);
        // The first method that fits is taken. With no argument it must need no parameters; with
        // one argument it must take at least one parameter and need at most one. When nothing
        // matches, First throws, and the input loop prints that as an error.
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .First(m => m.Name == parts[1] && m.GetParameters().Count(p => !p.IsOptional) <= (arg == null ? 0 : 1) && m.GetParameters().Length >= (arg == null ? 0 : 1));
        // With no argument, every parameter takes its default value; with one, every parameter
        // receives that same argument, converted to its own type.
        object[] args = method.GetParameters().Select(p => arg == null ? p.DefaultValue : Convert(arg, p.ParameterType)).ToArray();
        // A method that returns an enumerator is run as a coroutine on the target, so its waits
        // play out over the frames that follow.
        if (method.Invoke(target, args) is IEnumerator routine)
        {
            target.StartCoroutine(routine);
        }
    }

    /// <summary>
    /// A GameObject or Transform parameter is looked up by name, and an event-data parameter
    /// carries the named object as its selection. Anything else goes through ChangeType with the
    /// invariant culture, so "2" becomes an int 2.
    /// </summary>
    static object Convert(string arg, Type type)
    {
        if (type == typeof(GameObject))
        {
            return Named(arg);
        }
        if (type == typeof(Transform))
        {
            return Named(arg).transform;
        }
        if (type == typeof(BaseEventData))
        {
            return new BaseEventData { selectedObject = Named(arg) };
        }
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The live object of that name, an active one first.</summary>
    public static GameObject Named(string name)
    {
        // Inactive objects are searched too, so prefabs and hidden panels can be named. OrderBy is
        // stable, so among equals the earliest-created match wins. Destroyed objects have already
        // left the list.
        return Engine.objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault()
            ?? throw new ArgumentException("no object named " + name);
    }

    static void Show(GameObject top)
    {
        // With no name, every root object is printed; inactive roots such as Prefabs print
        // nothing.
        foreach (GameObject o in top != null ? new[] { top } : Engine.objects.Where(o => o.transform.parent == null).ToArray())
        {
            Show(o, 0);
        }
        // All saved values follow the tree, whichever object was asked for.
        Console.WriteLine("saved: " + string.Join(", ", PlayerPrefs.values.Select(v => v.Key + "=" + System.Convert.ToString(v.Value, CultureInfo.InvariantCulture))));
    }

    static void Show(GameObject o, int depth)
    {
        // An inactive object hides its whole subtree.
        if (!o.activeInHierarchy)
        {
            return;
        }
        // Two spaces of indent for each level below the printed top.
        string line = new string(' ', depth * 2) + o.name;
        Transform t = o.transform;
        // Position and rotation are printed only when non-zero.
        if (t.position.magnitude > 0)
        {
            line += " at " + t.position;
        }
        if (t.eulerAngles.magnitude > 0)
        {
            line += " turned " + t.eulerAngles;
        }
        foreach (Component c in o.components)
        {
            // One component can add several parts, since a Slider is also a Selectable and an
            // Image also a Graphic; for an image, an override sprite is shown before the sprite.
            line += c is Behaviour b && !b.enabled ? " [" + c.GetType().Name + " off]" : "";
            line += c is Text text ? " \"" + text.text + "\"" : "";
            line += c is Image image && (image.overrideSprite ?? image.sprite) != null ? " image=" + (image.overrideSprite ?? image.sprite).name : "";
            line += c is Graphic g && !g.color.Equals(Color.white) ? " colour=" + g.color.r + "," + g.color.g + "," + g.color.b : "";
            line += c is Selectable s && !s.interactable ? " (not interactable)" : "";
            line += c is Slider slider ? " value=" + slider.value.ToString("0.##", CultureInfo.InvariantCulture) : "";
            line += c is Animator a && a.integers.Count > 0 ? " " + string.Join(" ", a.integers.Select(i => i.Key + "=" + i.Value)) : "";
        }
        Console.WriteLine(line);
        foreach (Transform child in t.children)
        {
            Show(child.gameObject, depth + 1);
        }
    }
}
