using UnityEngine;

/// <summary>
/// A draggable cube: KillZone sends StandartPos to return it to where it started.
/// </summary>
public class CubeDrag : MonoBehaviour {

    Vector3 StartPosition;

	void Start () 
    {
        StartPosition = transform.position;
	}

    void StandartPos()
    {
        transform.position = StartPosition;
    }
}
