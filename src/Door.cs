/*
 * Level exit: when the player enters its trigger, it clears checkpoints, adds one to the Rate
 * pref, fades audio out and fades the screen to white, naming StartNewLevel as the callback that
 * loads the next build index or the Menu scene.
 */
using UnityEngine;

public class Door : MonoBehaviour {

    public bool LoadMenu;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            CheckPointSystem.Clean();
            EasyFader.FadeIn(Color.white, 0.8f, "StartNewLevel", gameObject);

            PlayerPrefs.SetInt("Rate", PlayerPrefs.GetInt("Rate", 0) + 1);

            AudioController.StopAll(0.6f);
        }
    }

    void StartNewLevel()
    {
        if (!LoadMenu)
        {
            Application.LoadLevel(Application.loadedLevel + 1);
            PlayerPrefs.SetInt(Application.loadedLevelName, 1);
        }
        else
        {
            Application.LoadLevel("Menu");
        }
    }
	void Start () 
    {
        // In build index 5 with the TypeGame pref at 2, this door leads to the menu instead.
        if (Application.loadedLevel == 5)
        {
            if (PlayerPrefs.GetInt("TypeGame") == 2)
            {
                LoadMenu = true;
            }
        }
	}
}
