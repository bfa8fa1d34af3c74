/*
 * Hides this object when the stored TypeGame preference is 2. A missing preference reads as 0.
 */
using UnityEngine;


public class nGUI_Coming_Soon : MonoBehaviour {
    private GameObject nGameObject;
	void Start () {
        nGameObject = gameObject;
        if (PlayerPrefs.GetInt("TypeGame") == 2 )
        {
            nGameObject.SetActive(false);
        }
	}
}
