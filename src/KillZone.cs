/*
 * Trigger volume that restarts the scene for the player after a white fade, sends StandartPos to
 * objects tagged CubeDrag, and shrinks then destroys anything else; Start runs a 0.3 s white
 * fade-out when the scene opens.
 */
using UnityEngine;
using Holoville.HOTween;

public class KillZone : MonoBehaviour {

    public GameObject Player;
    public static Vector3 StartPos;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            EasyFader.FadeIn(Color.white, 0.8f, "Restart", gameObject);
            AudioController.StopMusic(0.8f);
        }
        else if (other.CompareTag("CubeDrag"))
        {
            other.SendMessage("StandartPos", SendMessageOptions.DontRequireReceiver);

        }
        else
        {
            HOTween.To(other.transform, .3f, new TweenParms().Prop("localScale", Vector3.zero, false));
            // Destroy waits 0.4 s so the 0.3 s shrink can finish first.
            Destroy(other.transform.gameObject, 0.4f);
        }

    }

    void Restart()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }

	void Start () 
    {
         EasyFader.instanceStartFadeOut(Color.white, 0.3f);
	}
}
