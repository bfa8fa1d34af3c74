using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The laser cube: each call turns it a quarter turn about Y, so the laser it carries aims along.
/// </summary>
public class CubeLaser : MonoBehaviour {

    bool Active;

    public void RotateLeft()
    {
        Rotate(-90);
    }

    public void RotateRight()
    {
        Rotate(90);
    }

    void Rotate(float angle)
    {
        // Ignored while a turn runs, as CubeRubik's Active flag does.
        if (!Active)
        {
            Active = true;
            HOTween.To(transform, 0.3f, new TweenParms().Prop("rotation", new Vector3(0, angle, 0), true).OnStepComplete(OnRotateFinish));
        }
    }

    void OnRotateFinish()
    {
        Active = false;
    }
}
