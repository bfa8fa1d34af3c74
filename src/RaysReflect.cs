/*
 * Draws a second beam from the point where another ray struck this object, mirrored about the
 * surface normal and cut short at whatever it hits within Size. OnActive stores the incoming ray
 * and hit and turns drawing on, OnDisable turns it off, and Update shows or hides the LineRenderer
 * to match.
 */
using UnityEngine;

public class RaysReflect : MonoBehaviour {
    public float Size;
    private LineRenderer Line;
    private bool Active = false;
    void Start()
    {
        Line = GetComponent<LineRenderer>();

    }

    RaycastHit mhit;
    Ray mray;
    Vector3 inDirection;

    public void OnActive(RaycastHit hit,Ray ray)
    {
        Active = true;
        mhit = hit;
        mray = ray;
     
    }
    
    public void OnDisable()
    {
        Active = false;
    }

	void Update () {

        if (Active)
        {
            // The bounce is computed only on the frame the line switches on. While it stays
            // enabled, later OnActive data does not move it.
            if (!Line.enabled)
            {
                Line.enabled = true;
                inDirection = Vector3.Reflect(mray.direction, mhit.normal);
                mray = new Ray(mhit.point, inDirection);

                RaycastHit hit;

                // Casts from the hit point up to Size; on a miss the line runs full length. The line,
                // in local space, runs along the bounce.
                if (Physics.Raycast(mhit.point, inDirection, out hit, Size))
                {
                    // InverseTransformDirection turns the world bounce into the line's local
                    // space.
                    Line.SetPosition(1, transform.InverseTransformDirection(inDirection) * hit.distance);

                }
                else 
                {
                        Line.SetPosition(1, transform.InverseTransformDirection(inDirection) * Size);
                }
            }

        }
        else
        {
            if (Line.enabled)
            {
                Line.enabled = false;
            }
        }



	}
   
}
