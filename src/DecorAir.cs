/*
 * Shifts the object by Speed in its local space once per frame, without scaling by frame time.
 */
using UnityEngine;

public class DecorAir : MonoBehaviour {
    public Vector3 Speed;
    private Transform m;
	void Start () {
        m = transform;
	}

	void Update () {
        m.Translate(Speed);
	}
}
