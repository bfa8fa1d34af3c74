/*
 * Jump pad: the first player contact while inactive plays a sound, pushes the player by Force and
 * raises Root; OnActive and OnDisable set the raised or lowered state directly.
 */
using UnityEngine;

public class GreenJumpCube : MonoBehaviour {

    public bool Active;
    public Vector3 Force;
    public float Speed;

    vp_FPController Player;

    public Transform Root;

	void Start () 
    {
        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<vp_FPController>();
	}

	void Update () 
    {
        // Lerp with a per-frame fraction eases Root toward its target; at Speed 5 and a 0.02 s
        // frame, each frame closes 10% of the remaining gap.
        if (Active)
            Root.transform.localPosition = Vector3.Lerp(Root.localPosition, new Vector3(0,1,0), Time.smoothDeltaTime * Speed);
        else
            Root.transform.localPosition = Vector3.Lerp(Root.localPosition, new Vector3(0, 0, 0), Time.smoothDeltaTime * Speed);
	}
    public void OnActive()
    {
        Active = true;
    }
    public void OnDisable()
    {
        Active = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !Active)
        {
            Active = true;
            AudioController.Play("CubeJump",transform);
            Player.AddForce(Force);
        }
    }
}
