using UnityEngine;

public class Rays : MonoBehaviour {
    public float Size;
    private LineRenderer Line;
    private RaysReflect mRaysReflect;

	void Start () {
        Line = GetComponent<LineRenderer>();
	}

	void Update () {
        RaycastHit hit;
        // Casts along the laser's own forward, the axis its line is drawn along in local space.
        Ray ray = new Ray(transform.position, transform.forward);
        if (Physics.Raycast(ray.origin, ray.direction, out hit, Size))
        {
            // Shortens the beam to the hit point.
            Line.SetPosition(1, new Vector3(0, 0, hit.distance));
            print(hit.transform.name);
            if (hit.transform.CompareTag("RaysReflect"))
            {
                // Caches the reflector hit; one hit before is switched off when the beam moves on.
                if (mRaysReflect != hit.transform.GetComponent<RaysReflect>())
                {
                    if (mRaysReflect != null) mRaysReflect.OnDisable();
                    mRaysReflect = hit.transform.GetComponent<RaysReflect>();
                }
                mRaysReflect.OnActive(hit, ray);

             
            }
            // A hit on anything else switches the cached reflector off.
            else if (mRaysReflect != null)
            {
                mRaysReflect.OnDisable();
            }

           
        }
        else
        {
            Line.SetPosition(1, new Vector3(0, 0, Size));
            // The cached reflector is switched off when the beam stops hitting.
            if (mRaysReflect != null)
            {
                mRaysReflect.OnDisable();
            }
        }
	}
 


}
