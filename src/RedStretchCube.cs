/*
 * Stack of cubes that grows or shrinks by one cube per OnActive or OnDisable call, between
 * MinCubes and MaxCubes, with the BoxCollider stretched to cover the shown cubes. Growing first
 * raycasts from the current top cube toward the new one and lifts any player or rigidbody it hits.
 */
using UnityEngine;
using Holoville.HOTween;

public class RedStretchCube : MonoBehaviour {

    public Transform[] Cubes;
    BoxCollider ColliderRoot;
    /// <summary>
    /// Cubes needs at least MaxCubes entries, since the grow step indexes NumberCubes - 1.
    /// </summary>
    public int MaxCubes = 4;
    public int MinCubes = 1;
    public int NumberCubes =1;

	void Start () 
    {
        ColliderRoot = GetComponent<BoxCollider>();
        HOTween.Init(true, true, true);
	}

    void Update()
    {
       Debug.DrawRay(Cubes[0].position, Cubes[1].position, Color.green);
    }
    public void OnActive()
    {
        if (NumberCubes < MaxCubes)
        {
            NumberCubes++;

            RaycastHit hit = new RaycastHit();
            // Going from 1 to 2 cubes casts from Cubes[0] toward Cubes[1], with a range of 1.
            if (Physics.Raycast(Cubes[NumberCubes - 2].position, Cubes[NumberCubes - 1].position - Cubes[NumberCubes - 2].position, out hit, 1))
            {
                if (hit.transform.CompareTag("Player"))
                {
                    vp_FPController PlayerE = hit.transform.GetComponent<vp_FPController>();
                    PlayerE.AddForce(0, 0.3f, 0);
                }

                if (hit.rigidbody != null)
                {
                    hit.rigidbody.AddForce(0, 0.3f, 0);
                }
            }
            // Relative tweens: each grow step moves the collider centre up 0.5 and adds 1 to its
            // height, so it keeps spanning the stack.
            HOTween.To(ColliderRoot, 0.2f, new TweenParms().Prop("center", new Vector3(0, 0.5f, 0), true).Ease(EaseType.Linear));
            HOTween.To(ColliderRoot, 0.2f, new TweenParms().Prop("size", new Vector3(0, 1, 0), true).Ease(EaseType.Linear));
            HOTween.To(Cubes[NumberCubes - 1], 0.2f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1), false).Prop("rotation", new Vector3(0, 360, 0), true).Ease(EaseType.EaseOutSine));
           
        }
    }

    public void OnDisable()
    {
        if (NumberCubes > MinCubes)
        {
            NumberCubes--;
            // Shrinking sets the collider at once rather than tweening it; the cube removed is
            // Cubes[NumberCubes], the old top.
            ColliderRoot.center = new Vector3(0, ColliderRoot.center.y - 0.5f, 0);
            ColliderRoot.size = new Vector3(1, NumberCubes, 1);
            HOTween.To(Cubes[NumberCubes], 0.2f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0), false).Prop("rotation", new Vector3(0, -360, 0), true).Ease(EaseType.EaseInSine));

        }
    }

    void AddForce()
    {

    }
}
