// Small working replacement for the cInput input-mapping plug-in, written from the game's calls (not
// the plug-in's code): named actions bound to inputs, rebinding to the next input pressed, reset to
// the defaults.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class cInput
{
    static readonly List<string> actions = new List<string>(), defaults = new List<string>(), bindings = new List<string>();
    static readonly Dictionary<string, (string negative, string positive)> axes = new Dictionary<string, (string, string)>();
    static int waiting = -1;

    static cInput() => Engine.Resetting += () => { actions.Clear(); defaults.Clear(); bindings.Clear(); axes.Clear(); waiting = -1; };

    // The first call defines the action, its default and its index; a later call keeps a rebinding.
    public static void SetKey(string action, string input)
    {
        if (actions.Contains(action)) return;
        actions.Add(action); defaults.Add(input); bindings.Add(input);
    }

    public static void SetAxis(string name, string negative, string positive) => axes[name] = (negative, positive);

    public static bool GetKeyDown(string action)
    {
        int i = actions.IndexOf(action);
        return i >= 0 && Input.GetKeyDown(bindings[i]);
    }

    // The next input pressed becomes the primary binding of the action at that index.
    public static void ChangeKey(int index, int input)
    {
        waiting = index;
        Engine.Hidden<Listener>();
    }

    public static string GetText(int index, int input) => index >= 0 && index < bindings.Count ? bindings[index] : "";

    public static void ResetInputs() { for (int i = 0; i < bindings.Count; i++) bindings[i] = defaults[i]; }

    sealed class Listener : MonoBehaviour
    {
        void Update()
        {
            string pressed = Input.Down.FirstOrDefault();
            if (waiting < 0 || waiting >= bindings.Count || pressed == null) return;
            bindings[waiting] = pressed;
            print("[cInput] " + actions[waiting] + " = " + pressed);
            waiting = -1;
        }
    }
}
