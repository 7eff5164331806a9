// The host's part (what Unity's player does): loads "Menu", then runs frames from typed commands,
// one a line: "[N] [word ...]", "show NAME", "gui", "quit".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Names accepted as input; any other word is first reported on standard error, then still
    /// passed to the frame as down.
    /// </summary>
    static readonly string[] Words = { "up", "down", "left", "right", "return", "space", "enter", "Switch", "Wait", "Attack", "Special", "Pause" };

    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("Menu");
        string line;
        // Stops at end of input or once a script has called Application.Quit, which sets
        // Host.QuitRequested.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // "30 right space" runs 30 frames with right held and space down in the first; an
            // empty line runs one frame with nothing pressed; a bare "show" falls through to Run
            // as unknown input.
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 0 && parts[0] == "quit") break;
            if (parts.Length > 1 && parts[0] == "show") Show(string.Join(" ", parts.Skip(1)));
            else if (parts.Length == 1 && parts[0] == "gui") foreach (var entry in Host.Gui) Console.WriteLine(entry);
            else if (parts.Length > 0 && int.TryParse(parts[0], out int n)) Run(n, parts.Skip(1).ToArray());
            else Run(1, parts);
        }
    }

    /// <summary>Runs the frames: each word is down in the first, an arrow holds its axis in all.</summary>
    public static void Run(int frames, params string[] words)
    {
        foreach (var word in words.Where(w => !Words.Contains(w))) Console.Error.WriteLine("Unknown input: " + word);
        // Right and left together cancel to 0, and up and down do the same.
        float horizontal = (words.Contains("right") ? 1 : 0) - (words.Contains("left") ? 1 : 0);
        float vertical = (words.Contains("up") ? 1 : 0) - (words.Contains("down") ? 1 : 0);
        for (int i = 0; i < frames && !Host.QuitRequested; i++)
            Host.Frame(i == 0 ? words : Array.Empty<string>(), horizontal, vertical);
    }

    static void Show(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) { Console.WriteLine("No object " + name); return; }
        Console.WriteLine(go.name + " position " + go.transform.position + " rotation " + go.transform.rotation);
        // The component list isn't public, so it is read by reflection; Transform is skipped since
        // position and rotation are printed above.
        foreach (var component in go.GetType().GetField("components", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(go) as IEnumerable)
        {
            if (component is Transform) continue;
            // Keeps fields of game scripts and of engine subclasses of Component such as
            // BoxCollider; fields declared on Object, Component or MonoBehaviour are dropped,
            // since IsSubclassOf is false for a type itself.
            var fields = component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => f.DeclaringType.Assembly != typeof(Component).Assembly || f.DeclaringType.IsSubclassOf(typeof(Component)) && f.DeclaringType != typeof(MonoBehaviour))
                .Where(f => !f.Name.Contains('<'));
            Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", fields.Select(f => f.Name + " = " + Format(f.GetValue(component)))));
        }
    }

    /// <summary>
    /// Arms are tried in order: string precedes IEnumerable so text isn't split into characters,
    /// and a dictionary, whose values must be AnimationState, precedes the list arm.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        string s => s,
        float f => f.ToString("0.##", CultureInfo.InvariantCulture),
        Material or Texture or Vector3 or Color => value.ToString(),
        UnityEngine.Object o => o.name,
        IDictionary d => "[" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + " speed " + Format(((AnimationState)d[k]).speed))) + "]",
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
        _ => value.ToString(),
    };
}
