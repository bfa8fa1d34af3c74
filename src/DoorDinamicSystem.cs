/*
 * Moves this object between two world positions on OnOpen and OnClose messages, tweening absolute
 * position over Speed seconds with cubic easing.
 */
using UnityEngine;
using Holoville.HOTween;

public class DoorDinamicSystem : MonoBehaviour {

    public float Speed = 0.5f;

    public Vector3 Open;
    public Vector3 Close;

    public bool AwakeClose;

    Transform MyTransform;

	void Start () 
    {
        MyTransform = transform;

        // With AwakeClose set, the starting position replaces the inspector value of Close.
        if (AwakeClose)
        {
            Close = MyTransform.position;
        }
	}

    void OnOpen()
    {
        HOTween.To(MyTransform, Speed, new TweenParms().Prop("position", Open, false).Ease(EaseType.EaseInOutCubic));
    }

    void OnClose()
    {
        HOTween.To(MyTransform, Speed, new TweenParms().Prop("position", Close,false).Ease(EaseType.EaseInOutCubic));
    }
}
