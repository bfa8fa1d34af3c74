/*
 * Relays two button presses to a list of targets by SendMessage: OnPressA sends PressButtonA[i] to
 * Targets[i], and OnPressB sends PressButtonB[i].
 */
using UnityEngine;

public class CubeUse : MonoBehaviour {

    /// <summary>
    /// The defaults hold one entry each, so more than one target needs longer arrays to match.
    /// </summary>
    public string[] PressButtonA = new string[] { "OnOpen" };
    public string[] PressButtonB = new string[] { "OnClose" };
    public GameObject[] Targets;

    Transform MyTransform;
	void Start () 
    {
        MyTransform = transform;
	}
    public void OnPressA()
    {
        for (int i = 0; i < Targets.Length; i++)
        {
            Targets[i].SendMessage(PressButtonA[i], SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnPressB()
    {
        for (int i = 0; i < Targets.Length; i++)
        {
            Targets[i].SendMessage(PressButtonB[i], SendMessageOptions.DontRequireReceiver);
        }
    }
}
