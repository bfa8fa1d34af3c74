// Plain stand-in for the Virtual Controls touch-screen kit (a device, not its code): named buttons
// that the host presses, and the touch controls' switch.
using System.Linq;
using UnityEngine;

public class VCButtonBase : MonoBehaviour
{
    public string vcName;

    // Finds inactive buttons too.
    public static VCButtonBase GetInstance(string vcName) =>
        Engine.objects.SelectMany(o => o.components.OfType<VCButtonBase>()).FirstOrDefault(b => b.vcName == vcName);
}

public class VCButtonNgui : VCButtonBase
{
    int pressedFrame = -1;
    public bool PressBeganThisFrame => pressedFrame == Time.frameCount;

    /// <summary>A touch: the button reads as pressed in the next frame.</summary>
    public void Press()
    {
        pressedFrame = Time.frameCount + 1;
        print("[VirtualControls] touch " + vcName);
    }
}

public static class tControl
{
    static bool enabled = true;
    static tControl() => Engine.Resetting += () => enabled = true;
    public static bool Enabled { get => enabled; set { enabled = value; Debug.Log("[VirtualControls] touch controls " + (value ? "on" : "off")); } }
}
