/*
 * Fades the object's material colour to mColor over mSpeed seconds, waits five seconds, fades its
 * alpha to zero over the same time, then destroys the object. Each tween's step-complete callback
 * starts the next stage, so the three steps always run in that order.
 */
using UnityEngine;

using Holoville.HOTween.Core;
using Holoville.HOTween;

public class DecalSystem : MonoBehaviour {

    public EaseType mAnimation = new EaseType();
    public float mSpeed = 1.5f;
    public Color mColor = Color.green;
	void Start () {
        HOTween.Init(true, true, true);
        Play();
	}

    private void Play()
    {
        HOTween.To(gameObject.renderer.material, mSpeed, new TweenParms()
                      .Prop("color", mColor)
                      .Ease(mAnimation)
                      .OnStepComplete(Stop));
    }

    private void Stop()
    {
        HOTween.To(gameObject.renderer.material, mSpeed, new TweenParms()
                      .Delay(5f)
                      .Prop("color", new Color(mColor.r, mColor.g, mColor.b, 0.0f))
                      .Ease(mAnimation)
                      .OnStepComplete(Destroy));
    }

    private void Destroy()
    {
        Destroy(gameObject);
    }
}
