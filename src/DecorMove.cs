using UnityEngine;
using System.Collections;

public class DecorMove : MonoBehaviour {
	IEnumerator  Start () {
        yield return new WaitForSeconds(0.2f);
        // Integer Random.Range excludes its maximum, so 0 to 59 pass, which is 60 of 100 values.
        // Objects without a rigidbody are left still.
        if (Random.Range(0, 100) < 60 && rigidbody)
        {
            // The push and spin components each fall in -30..29 and -20..19.
            rigidbody.AddForce(new Vector3(Random.Range(-30, 30), Random.Range(-30, 30), Random.Range(-30, 30)));
            rigidbody.AddTorque(new Vector3(Random.Range(-20, 20), Random.Range(-20, 20), Random.Range(-20, 20)));
        }
	}

}
