// The commands that stand for Unity's frames, the player's fingers, keys and the touch rig, the
// physics engine's contacts, and the device's network and ad state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandIn;

/// <summary>
/// Turns one text command per call into input, physics and device-state changes for the engine,
/// resolving object names through Find and reporting through Say.
/// </summary>
public static class Host
{
    public static void Start(string prefsPath, int seed)
    {
        // Engine.Reset comes first and scene registration second, because LoadScene(0) needs the
        // builder that Scenes.Register binds to index 0.
        Engine.Reset(prefsPath, seed);
        Scenes.Register();
        Engine.LoadScene(0);
    }

    /// <summary>NAME: the newest active object of that name; NAME#k: the k-th active one in
    /// creation order; A/B: the child B of A.</summary>
    public static GameObject Find(string path)
    {
        // For "Canvas/HUD/playBtn" the first part is matched among all active objects, and each
        // later part only among the direct children of the previous match.
        var parts = path.Split('/');
        var go = Pick(Engine.Objects.Where(o => o.activeInHierarchy), parts[0]);
        foreach (var part in parts.Skip(1))
            go = go == null ? null : Pick(Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject), part);
        return go;
    }

    static GameObject Pick(IEnumerable<GameObject> candidates, string token)
    {
        var nameAndIndex = token.Split('#');
        var list = candidates.Where(o => o.name == nameAndIndex[0]).ToList();
        // "shooter#2" takes the second match in candidate order, "shooter#0" gives index -1 and so
        // null, and a non-number after # throws FormatException, which Run reports.
        return nameAndIndex.Length == 1 ? list.LastOrDefault() : list.ElementAtOrDefault(int.Parse(nameAndIndex[1]) - 1);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on a machine whose locale uses a comma as
    /// the decimal mark.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public static void Run(string line)
    {
        // A null separator splits on any whitespace, and dropping empty entries keeps double
        // spaces from shifting the argument positions.
        var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # return here, before Engine.Flush.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        try
        {
            switch (w[0])
            {
                case "wait": Engine.RunSeconds(Number(w[1])); break;
                case "click": Engine.Click(Need(w[1]).GetComponent<Button>()); break;
                case "touch": Engine.SetTouch(Parse<TouchPhase>(w[1]), new Vector2(Number(w[2]), Number(w[3]))); break;
                // "mouse down player 1 2" calls OnMouseDown on player at (1, 2).
                case "mouse": Engine.Mouse("OnMouse" + char.ToUpper(w[1][0]) + w[1].Substring(1), Need(w[2]), new Vector2(Number(w[3]), Number(w[4]))); break;
                case "key": Engine.PressKey(Parse<KeyCode>(w[1])); break;
                case "axis": Engine.SetAxis(w[1], Number(w[2])); break;
                case "hit":
                case "exit":
                    // The last argument is true for hit and false for exit.
                    if (!Engine.Contact(Need(w[1]), Need(w[2]), w[0] == "hit")) Say($"no contact: {w[1]} and {w[2]} need to be active with an enabled collider");
                    break;
                case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
                case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
                case "ad":
                    // "ad ready" and "ad none" only set whether an ad is loaded; any other word is
                    // parsed case-insensitively as the next video's result, so "ad finished" gives
                    // Finished.
                    if (w[1] == "ready" || w[1] == "none") Engine.AdReady = w[1] == "ready";
                    else Engine.AdResult = Parse<ShowResult>(w[1]);
                    break;
                case "show":
                    // The name is cut from the raw line rather than taken from the words, so "show
                    // Main Camera" keeps its space.
                    string name = line.Trim().Substring(4).Trim();
                    // A path or #index yields exactly one object or throws; a plain name lists
                    // every active object with that name, not only the newest.
                    var found = name.Contains('/') || name.Contains('#')
                        ? new List<GameObject> { Need(name) }
                        : Engine.Objects.Where(o => o.activeInHierarchy && o.name == name).ToList();
                    if (found.Count == 0) Say($"no active object named {name}");
                    foreach (var go in found) Say(Describe(go));
                    break;
                case "prefs":
                    // The ordinal sort keeps the listing order independent of culture.
                    foreach (var p in Engine.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal)) Say($"{p.Key} = {p.Value}");
                    break;
                default: Say("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is KeyNotFoundException)
        {
            // Only IndexOutOfRange, Format, Argument and KeyNotFound exceptions end up here as a
            // "?" line; any other leaves Run without reaching Engine.Flush.
            Say($"? {line}: {e.Message}");
        }
        // Runs after every handled command, including those that only reported an error.
        Engine.Flush();
    }

    /// <summary>
    /// The true argument ignores case, so "began" parses as TouchPhase.Began.
    /// </summary>
    static T Parse<T>(string s) where T : struct => (T)Enum.Parse(typeof(T), s, true);

    static GameObject Need(string path) => Find(path) ?? throw new KeyNotFoundException($"no active object named {path}");

    static void Say(string text) => Engine.Output.WriteLine(text);

    public static string Describe(GameObject go)
    {
        var t = go.transform;
        // Component parts are appended only when the component is present and joined with "; ", so
        // a plain object prints just its transform.
        var parts = new List<string> { $"{go.name}: position {t.position} local {t.localPosition} scale {t.localScale} rotation {t.eulerAngles}" };
        if (go.GetComponent<Text>() is Text text) parts.Add($"text \"{text.text}\"");
        // The 0.### format prints 0.33333 as 0.333 and 0.5 as 0.5.
        if (go.GetComponent<Image>() is Image image) parts.Add($"image fill {image.fillAmount:0.###} sprite {image.sprite?.name} {(image.enabled ? "enabled" : "disabled")}");
        if (go.GetComponent<Button>() is Button button) parts.Add(button.interactable ? "interactable" : "not interactable");
        if (go.GetComponent<Animator>() is Animator animator) parts.Add($"animator {(animator.enabled ? "enabled" : "disabled")} {animator.runtimeAnimatorController?.name}");
        if (go.GetComponent<Collider2D>() is Collider2D collider) parts.Add($"{collider.GetType().Name} {(collider.enabled ? "enabled" : "disabled")}{(collider.isTrigger ? " trigger" : "")}");
        if (go.GetComponent<Rigidbody2D>() is Rigidbody2D body) parts.Add($"gravity {body.gravityScale} {(body.simulated ? "simulated" : "frozen")}");
        if (t.childCount > 0) parts.Add("children [" + string.Join(", ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name)) + "]");
        return string.Join("; ", parts);
    }
}
