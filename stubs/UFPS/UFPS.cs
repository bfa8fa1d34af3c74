// Small working replacement for the parts of the UFPS first-person kit that the game calls (not its
// code): the controller's external force, the player's events, moving platforms and timers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class vp_FPController : MonoBehaviour
{
    public float ForceDamping = 0.9f;
    Vector3 externalForce;

    // Moves the player over the next physics steps and dies away.
    public void AddForce(Vector3 force) => externalForce += force;
    public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));

    void FixedUpdate()
    {
        if (externalForce == Vector3.zero) return;
        transform.position += externalForce;
        externalForce = externalForce * ForceDamping;
    }
}

public class vp_FPPlayerEventHandler : MonoBehaviour
{
    public vp_Message<float> BombShake = new vp_Message<float>();
    /// <summary>Stops the game's time while set.</summary>
    public vp_Value<bool> Pause = new vp_Value<bool>(paused => Time.timeScale = paused ? 0 : 1);
    public vp_Activity Slope = new vp_Activity();
}

public class vp_Message<T>
{
    public T Last;
    public event Action<T> Listeners;
    public void Send(T value) { Last = value; Listeners?.Invoke(value); }
    public override string ToString() => "last sent " + Last;
}

public class vp_Value<T>
{
    T value;
    readonly Action<T> onSet;
    public vp_Value(Action<T> onSet = null) { this.onSet = onSet; }
    public T Get() => value;
    public void Set(T v) { value = v; onSet?.Invoke(v); }
    public override string ToString() => value + "";
}

public class vp_Activity
{
    public bool Active { get; private set; }
    public bool TryStart() { Active = true; return true; }
    public bool TryStop() { Active = false; return true; }
    public override string ToString() => Active ? "active" : "inactive";
}

public class vp_MovingPlatform : MonoBehaviour
{
    public List<Transform> Waypoints = new List<Transform>();
    public float Speed = 2;
    public int TargetedWaypoint { get; private set; }

    public void GoTo(int index) => TargetedWaypoint = index;

    // Moves toward the targeted waypoint at its speed.
    void Update()
    {
        if (TargetedWaypoint >= Waypoints.Count) return;
        Vector3 to = Waypoints[TargetedWaypoint].position - transform.position;
        float step = Speed * Time.deltaTime;
        transform.position += to.magnitude <= step ? to : to.normalized * step;
    }
}

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();
    readonly List<(float at, Callback callback)> due = new List<(float, Callback)>();

    // Calls the callback once after that time.
    public static void In(float delay, Callback callback) => Engine.Hidden<vp_Timer>().due.Add((Time.time + delay, callback));

    void Update()
    {
        foreach (var d in due.Where(d => d.at <= Time.time + 1e-5f).ToList()) { due.Remove(d); d.callback(); }
    }
}
