// Small working replacement for the NGUI widgets that the game's scripts use (not NGUI's code):
// labels, sliders and toggles as behaviours. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISlider : MonoBehaviour
{
    public delegate void OnDragFinished();
    float mValue;
    /// <summary>Kept within 0..1.</summary>
    public float value { get => mValue; set => mValue = Mathf.Clamp01(value); }
    /// <summary>Called when a drag of the slider ends.</summary>
    public OnDragFinished onDragFinished;
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}
