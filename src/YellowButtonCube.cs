/*
 * Pressure button: counts the objects inside its trigger. When the first one enters, it presses
 * Root down and sends ActiveSendMessages[i] to Targets[i]; when the last one leaves, it raises
 * Root and sends DisableSendMessages[i].
 */
using UnityEngine;
using Holoville.HOTween;

public class YellowButtonCube : MonoBehaviour {

    public GameObject Root;

    public GameObject[] Targets;
    public string[] ActiveSendMessages;
    public string[] DisableSendMessages;

    /// <summary>
    /// Number of colliders currently inside; with two inside, one leaving gives 1 and the button
    /// stays pressed.
    /// </summary>
    public int number;

	
    void OnTriggerEnter(Collider other)
    {
        number++;

        if (number == 1)
        {

            // The sound is skipped while it is already playing.
            if (!AudioController.IsPlaying("CubeButton") && number == 1)
            {
                AudioController.Play("CubeButton");
            }

            HOTween.To(Root.transform, .04f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0), false).Ease(EaseType.EaseInOutCubic));
            for (int i = 0; i < Targets.Length; i++)
            {
                Targets[i].SendMessage(ActiveSendMessages[i], SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        number--;
        if (number == 0)
        {
            HOTween.To(Root.transform, .04f, new TweenParms().Prop("localPosition", new Vector3(0, 0.2f, 0), false).Ease(EaseType.EaseInOutCubic));
            for (int i = 0; i < Targets.Length; i++)
            {
                Targets[i].SendMessage(DisableSendMessages[i], SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
