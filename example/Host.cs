/*
 * Drives the scenes from typed commands. Start resets the engine, optionally switches PlayerPrefs
 * to a file, registers the scenes and loads the first one. Command then parses one
 * whitespace-separated line at a time: it feeds input, advances frames, or inspects and changes
 * the live object tree through Find, which resolves slash paths from root objects. Every report,
 * errors included, goes through Say to Engine.Out, so callers read results as text rather than as
 * return values.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of the engine: registers the scenes and Resources, loads the first scene and
/// carries out one typed command at a time, printing to Engine.Out.
/// </summary>
public static class Host
{
    public static void Start(string prefsFile, string scene)
    {
        Engine.Reset();
        if (prefsFile != null) PlayerPrefs.UseFile(prefsFile);
        // Scenes must be registered before LoadScene looks up the name; a null prefsFile leaves
        // PlayerPrefs as it was.
        Scenes.Register();
        SceneManager.LoadScene(scene);
    }

    public static void Command(string line)
    {
        // A null separator array splits on any whitespace, and removing empty entries makes runs
        // of spaces or tabs count as one gap, so "  press   Fire " gives ["press", "Fire"].
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines, and lines whose first word starts with #, are comments and do nothing.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        try
        {
            // A missing argument throws IndexOutOfRangeException at w[1] or w[2], and a bad number
            // or key name throws from Parse; the catch below turns either into a "Command failed"
            // line instead of ending the run.
            switch (w[0])
            {
                case "scene": SceneManager.LoadScene(w[1]); break;
                case "frames": Engine.Frames(int.Parse(w[1])); break;
                case "press": Input.Press(w[1]); break;
                case "hold": Input.Hold(w[1]); break;
                case "release": Input.Release(w[1]); break;
                case "axis": Input.SetAxis(w[1], Number(w[2])); break;
                // Any second word other than "down" releases the key.
                case "key": Input.SetKey(Enum.Parse<KeyCode>(w[1]), w[2] == "down"); break;
                // The optional fourth word becomes the single argument of the invoked method;
                // without it, only parameterless methods match.
                case "click": Click(Find(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
                case "set": Set(Find(w[1]), w[2]); break;
                case "show": Show(w.Length > 1 ? Find(w[1]) : null); break;
                case "objects": Objects(w.Length > 1 ? Find(w[1]).transform : null); break;
                case "prefs": foreach (var p in PlayerPrefs.All) Say($"{p.Key} = {p.Value}"); break;
                case "seed": UnityEngine.Random.InitState(int.Parse(w[1])); break;
                default: Say("Unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            // The filter lets TargetInvocationException pass on to the caller; Click catches the
            // ones its own Invoke raises.
            Say($"Command failed: {line}: {e.Message}");
        }
    }

    static void Say(string text) => Engine.Out.WriteLine(text);
    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Every transform is mapped to its root and duplicates are removed, so a root with many
    /// descendants appears once.
    /// </summary>
    static GameObject[] Roots() => UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.root.gameObject).Distinct().ToArray();

    /// <summary>A path of names from a root object; #N picks child N (0-based).</summary>
    public static GameObject Find(string path)
    {
        // For example, "A/#2/B" means the root named A, then A's child at index 2, then that
        // child's first child named B.
        string[] parts = path.Split('/');
        // Only the first root with a matching name is used, so roots that share a name cannot be
        // told apart.
        Transform t = Roots().FirstOrDefault(g => g.name == parts[0])?.transform
            ?? throw new ArgumentException("no object " + parts[0]);
        foreach (string part in parts.Skip(1))
        {
            // "#N" picks a child by integer index with no name check; a name picks the first child
            // with that name.
            Transform next = part.StartsWith("#") ? t.GetChild(int.Parse(part.Substring(1)))
                : Enumerable.Range(0, t.childCount).Select(t.GetChild).FirstOrDefault(c => c.name == part);
            // The throw runs before the assignment, so the message names the parent that lacked
            // the child.
            t = next ?? throw new ArgumentException($"no child {part} under {t.name}");
        }
        return t.gameObject;
    }

    /// <summary>What a UI button does: calls the public method on the object's component.</summary>
    static void Click(GameObject target, string method, string arg)
    {
        foreach (MonoBehaviour m in target.GetComponents<MonoBehaviour>())
        {
            // GetMethods lists public methods only. A method matches by name and by parameter
            // count (0 without an argument, 1 with one), so among overloads with the same count
            // the first one listed wins.
            MethodInfo mi = m.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (mi == null) continue;
            // The text is converted to the parameter's type with invariant culture, for example
            // "3" for an int or "0.5" for a float; a failed conversion throws out to Command's
            // catch.
            object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, mi.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            try { mi.Invoke(m, args); }
            catch (TargetInvocationException e)
            {
                // An exception inside the invoked method is counted and printed, and the command
                // still ends normally.
                Engine.ErrorCount++;
                Say($"Error: {e.InnerException.GetType().Name} in {m.GetType().Name}.{method}: {e.InnerException.Message}");
            }
            // Only the first component that has a matching method is invoked.
            return;
        }
        Say($"No method {method} on {target.name}");
    }

    /// <summary>Drags a slider to a number or ticks a toggle on/off.</summary>
    static void Set(GameObject target, string value)
    {
        // A slider takes precedence over a toggle on the same object. For a toggle, "on" checks it
        // and any other word unchecks it; a non-interactable toggle is left unchanged.
        if (target.GetComponent<Slider>() is Slider s) s.value = Number(value);
        else if (target.GetComponent<Toggle>() is Toggle t) { if (t.interactable) t.isOn = value == "on"; else Say(target.name + " is locked"); }
        else Say("Nothing to set on " + target.name);
    }

    /// <summary>Texts, slider and toggle values and active panels, under the object or everywhere.</summary>
    static void Show(GameObject under)
    {
        // With a target, its own path and state are printed first, even when it is inactive and
        // nothing below it will print.
        if (under != null) Say(Path(under.transform) + (under.activeInHierarchy ? " (active)" : " (inactive)"));
        foreach (GameObject root in under != null ? new[] { under } : Roots())
            foreach (Transform t in Tree(root.transform).Where(t => t.gameObject.activeInHierarchy))
            {
                string p = Path(t);
                if (t.GetComponent<TMP_Text>() is TMP_Text text) Say($"{p}: \"{text.text}\"");
                // "0.###" keeps at most three decimals and drops trailing zeros: 0.33333 prints as
                // 0.333, and 2 prints as 2.
                if (t.GetComponent<Slider>() is Slider s) Say($"{p} = {s.value.ToString("0.###", CultureInfo.InvariantCulture)}");
                if (t.GetComponent<Toggle>() is Toggle tg) Say($"{p} [{(tg.isOn ? "x" : " ")}]{(tg.interactable ? "" : " (locked)")}");
                // Objects whose names start with pnl are listed as panels. The walk has already
                // skipped inactive objects, so any panel listed here is active; the target itself
                // is left out because its header was printed above.
                if (t.name.StartsWith("pnl") && t.gameObject != under) Say($"{p} (active)");
            }
    }

    /// <summary>
    /// Depth-first pre-order: a node first, then each child's whole subtree in index order.
    /// </summary>
    static System.Collections.Generic.IEnumerable<Transform> Tree(Transform t) =>
        new[] { t }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => Tree(t.GetChild(i))));

    /// <summary>
    /// Names are joined from the root down, for example "MainChara/HUD". Because Find takes the
    /// first match by name, a path that passes through duplicate sibling names may lead Find to a
    /// different object.
    /// </summary>
    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    /// <summary>Live root objects, or the object's children, with their positions.</summary>
    static void Objects(Transform under)
    {
        // Lists only objects whose own active flag is set: the roots when there is no target,
        // otherwise only the target's direct children.
        foreach (GameObject g in (under == null ? Roots() : Enumerable.Range(0, under.childCount).Select(i => under.GetChild(i).gameObject)).Where(g => g.activeSelf))
            Say($"{g.name} {g.transform.position}");
    }
}
