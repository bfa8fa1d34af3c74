// The game's start: does the engine's part and no more. It registers the scenes, loads scene 0 and
// takes typed commands, one a line, as the player's input; each is answered on the output.
// PlayerPrefs last between runs in the file that PLAYERPREFS_FILE names (by default ~/.playerprefs).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Commands
{
    /// <summary>
    /// The prefs text as last read or written; SavePrefs compares against it to decide whether the
    /// file needs rewriting.
    /// </summary>
    static string prefsFile, savedPrefs;

    public static void Main()
    {
        // A non-empty PLAYERPREFS_FILE wins; an unset or empty variable falls back to .playerprefs
        // in the user's home folder.
        prefsFile = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is { Length: > 0 } file ? file
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
        // Runs before the first scene loads, so the scenes' scripts read the saved values rather
        // than defaults.
        LoadPrefs();
        Scenes.Register();
        Engine.Load(0);
        string line;
        // Stops at end of input, or before the next read once the engine reports a quit request.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped, so Execute always gets at least one word here.
            if (line.Trim() != "") Console.WriteLine("> " + Execute(line));
            // Saves after every line, so a command's pref changes survive even if the process ends
            // abruptly.
            SavePrefs();
        }
        SavePrefs();
    }

    // One preference a line: key, type and value, separated by tabs.
    static void LoadPrefs()
    {
        // Lines that do not split into exactly three tab-separated fields are skipped; type "int"
        // parses as an int and any other type as a float, and a malformed number throws.
        if (File.Exists(prefsFile))
            foreach (string[] p in File.ReadAllLines(prefsFile).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                if (p[1] == "int") PlayerPrefs.SetInt(p[0], int.Parse(p[2], CultureInfo.InvariantCulture));
                else PlayerPrefs.SetFloat(p[0], Number(p[2]));
        // The baseline is the canonical text of what was loaded, so a file that differs only in
        // order or spacing is not rewritten.
        savedPrefs = PrefsText();
    }

    // Written when they have changed.
    static void SavePrefs()
    {
        string text = PrefsText();
        if (text != savedPrefs) File.WriteAllText(prefsFile, savedPrefs = text);
    }

    /// <summary>
    /// Ordinal key order makes the text stable for comparison; for example, int 3 under key Level
    /// gives "Level\tint\t3\n", and any non-int value is written as float.
    /// </summary>
    static string PrefsText() => string.Concat(Engine.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal)
        .Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture) + "\n"));

    /// <summary>Runs one typed command and returns its answer.</summary>
    public static string Execute(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // An input's name may hold spaces ("Joy2 Axis 5-").
        if (w[0] == "key" && w.Length > 2) w = new[] { "key", string.Join(" ", w.Skip(1)) };
        // Too few words (IndexOutOfRange), unparsable numbers and missing objects all become an
        // "error: ..." answer.
        try
        {
            switch (w[0])
            {
                // For example, "wait 1.5" from time 0 answers "time 1.50".
                case "wait": Engine.Run(Number(w[1])); return "time " + Time.time.ToString("F2", CultureInfo.InvariantCulture);
                // The one frame lets scripts see the press before the answer is returned.
                case "key": Engine.Press(w[1]); Engine.Frame(); return "pressed " + w[1];
                // A button of another type fails the cast, and the failure is reported as an
                // error.
                case "touch": ((VCButtonNgui)VCButtonBase.GetInstance(w[1])).Press(); Engine.Frame(); return "touched " + w[1];
                // The optional argument is parsed with no target type, so its type is guessed (see
                // Parse).
                case "send": Find(w[1]).SendMessage(w[2], w.Length > 3 ? Parse(w[3], null) : null); return "sent " + w[2];
                case "drag":
                    var slider = Find(w[1]).GetComponent<UISlider>();
                    slider.value = Number(w[2]);
                    // The value is clamped, so "drag SenX 2" answers "SenX = 1"; the drag-end
                    // callback then runs as a real drag would trigger it.
                    slider.onDragFinished?.Invoke();
                    return w[1] + " = " + slider.value.ToString(CultureInfo.InvariantCulture);
                case "set": return Set(Find(w[1]), w[2], w[3]);
                case "enter": case "leave":
                    var other = Find(w[2]).GetComponent<Collider>();
                    // DontRequireReceiver makes an object without a trigger handler answer
                    // normally instead of failing.
                    Find(w[1]).SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other, SendMessageOptions.DontRequireReceiver);
                    return (w[0] == "enter" ? "entered " : "left ") + w[1];
                case "goto":
                    var player = GameObject.FindGameObjectWithTag("Player").transform;
                    // Places the player 3 units toward -z from the target, facing +z toward it.
                    player.position = Find(w[1]).transform.position - new Vector3(0, 0, 3);
                    player.rotation = Quaternion.identity;
                    return "player at " + player.position;
                case "show": return Show(Find(w[1]));
                case "prefs": return string.Join(", ", Engine.Prefs.OrderBy(p => p.Key).Select(p => p.Key + "=" + Format(p.Value)));
                case "quit": Engine.Log("[Host] quit"); Application.Quit(); return "bye";
                default: return "unknown command: " + w[0];
            }
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            // OutOfMemoryException is not caught and ends the program.
            return "error: " + e.Message;
        }
    }

    /// <summary>
    /// Turns a null lookup into an exception, so the answer reads "error: no object X".
    /// </summary>
    static GameObject Find(string nameOrPath) => Engine.Find(nameOrPath) ?? throw new ArgumentException("no object " + nameOrPath);

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// A null type means the type is guessed from the text.
    /// </summary>
    static object Parse(string s, Type type)
    {
        // With no type, exactly two commas mean a Vector3, e.g. "1,2,3".
        if (type == typeof(Vector3) || type == null && s.Count(c => c == ',') == 2)
        {
            float[] v = s.Split(',').Select(Number).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        if (type != null && type.IsEnum) return Enum.Parse(type, s);
        // The guess order is bool, then float, then the raw string: "true", "2.5" and "Hi" give
        // bool, float and string.
        if (type == null) return bool.TryParse(s, out bool b) ? b : float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : (object)s;
        // Any other type goes through Convert.ChangeType, e.g. "3" to int.
        return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }

    // A component's field or property: the first component that has it.
    static string Set(GameObject go, string member, string value)
    {
        // Components are tried in Engine.Components order; the first with a public field, or a
        // writable property, of that name wins.
        foreach (var c in Engine.Components(go))
        {
            var type = c.GetType();
            var f = type.GetField(member);
            // A field is preferred over a property of the same name.
            var p = f == null ? type.GetProperty(member) : null;
            if (f == null && (p == null || !p.CanWrite)) continue;
            // Reaching here with no field means the property exists and is writable.
            object v = Parse(value, f?.FieldType ?? p.PropertyType);
            if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
            // For example, "Door.LoadMenu = True".
            return type.Name + "." + member + " = " + Format(v);
        }
        throw new ArgumentException(go.name + " has no " + member);
    }

    static string Show(GameObject go)
    {
        var t = go.transform;
        // Two header lines, then one line per non-Transform component listing its public instance
        // fields and its own non-indexed properties; a getter that throws ends up as Execute's
        // error answer.
        var lines = new[]
        {
            go.name + ": position " + t.position + ", rotation " + t.eulerAngles + ", scale " + t.localScale,
            "  active " + go.activeSelf + ", tag " + go.tag + ", layer " + go.layer + ", children [" + string.Join(", ", Engine.Children(t).Select(c => c.name)) + "]",
        }.Concat(Engine.Components(go).Where(c => !(c is Transform)).Select(c => "  " + c.GetType().Name + " " + string.Join(", ",
            c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Format(f.GetValue(c)))
            .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => p.Name + "=" + Format(p.GetValue(c)))))));
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// Order matters: string precedes IEnumerable because strings are enumerable; a destroyed
    /// UnityEngine.Object tests false and prints "null"; floats keep up to three decimals, so
    /// 1.23456 prints "1.235" and 2 prints "2".
    /// </summary>
    static string Format(object v) => v switch
    {
        null => "null",
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        string s => "\"" + s + "\"",
        UnityEngine.Object o => o ? o.name : "null",
        Material m => m.color.ToString(),
        System.Collections.IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
        _ => Convert.ToString(v, CultureInfo.InvariantCulture),
    };
}
