/*
 * Tweens this object's position, rotation or scale with HOTween, between its starting value and a
 * target built from the chosen X/Y/Z axes. Start records both ends; mBoolean picks the target
 * (true) or the start (false), and GO dispatches on Type. GoPlus and GoMinus either count sends up
 * to MaxSend or, when sends are off, flip direction while no tween is running. Finish clears
 * Active when a tween step completes.
 */
using UnityEngine;
using  Holoville.HOTween;

public class MovingSystem : MonoBehaviour
{
	public bool UseSend = true;
	public int MaxSend = 1;
	public mTransform Type = mTransform.Position;
	public bool isRelative = false;
	public EaseType mAnimation = EaseType.Linear;
	public bool UseX = false;
	public float X = 0f;
	public bool UseY = false;
	public float Y = 0f;
	public bool UseZ = false;
	public float Z = 0f;
	public float Speed = 0.3f;
	public bool mBoolean = false;
	private Vector3 SaveVec;
	private Quaternion SaveQuat;
	private Transform t;
	private Vector3 NextVec;
	private Quaternion NextQuat;
	public enum mTransform
	{
		Position,
		Rotation,
		Scale
	};
	public int Send = 0;
	public bool Active = false;
	void Start()
	{
		HOTween.Init(true,true,true);
		t =transform;
		switch (Type)
		{
		case mTransform.Position:
			SaveVec = t.position;
			break;
		case mTransform.Rotation:
			SaveQuat = t.rotation;
			break;
		case mTransform.Scale:
			SaveVec = t.localScale;
			break;
		}
		// X/Y/Z are angles for a rotation. Axes whose Use flag is off keep the saved value.
		if (Type == mTransform.Rotation) {
			NextQuat = Quaternion.Euler (UseX == true ? X : SaveQuat.eulerAngles.x, UseY == true ? Y : SaveQuat.eulerAngles.y, UseZ == true ? Z : SaveQuat.eulerAngles.z);
		} else {
			// For position or scale, e.g. UseY with Y 2 from (1,0,3) gives the target (1,2,3).
			NextVec = new Vector3 (UseX == true ? X : SaveVec.x, UseY == true ? Y : SaveVec.y, UseZ == true ? Z : SaveVec.z);	
		}
		 // Starting with mBoolean set moves straight to the target.
		 if (mBoolean)
		 {
			GO();
		 }
	}
 
void GO()
{
    switch (Type)
    {
     case mTransform.Position:
     GoPosition();
    break;
    case mTransform.Rotation:
    GoRotation();
    break;
    case mTransform.Scale:
    GoScale();
    break;
    }
}
	#region Trigger
	void GoPlus()
	{
		if (UseSend) {
			Send++;
			// Clamping keeps Send within 0..MaxSend; the move to the target fires only when the
			// count reaches MaxSend, e.g. MaxSend 2 needs two calls.
			Send = Mathf.Clamp(Send,0,MaxSend);
			if(Send == MaxSend)
			{
				mBoolean =true;
				GO();
			}
		}
		else
		{
			if(!Active)
			{
			Active = true;
			mBoolean = !mBoolean;
			GO();
			}
		}
	}

	void GoMinus()
	{
		if (UseSend) {
			Send--;
			Send = Mathf.Clamp(Send, 0, MaxSend);
			// Any decrement that leaves Send below MaxSend tweens back to the start, even if the
			// object is already there.
			if (Send != MaxSend)
			{
				mBoolean = false;
				GO();
			}
		}
		else
		{
			if(!Active)
			{
				Active = true;
				mBoolean = !mBoolean;
				GO();
			}
		}
	}
	#endregion
	#region GO
	void GoPosition ()
	{
		HOTween.To (t, Speed, new TweenParms ().Prop ("position", mBoolean == true ? NextVec : SaveVec, isRelative).Ease (mAnimation).OnStepComplete(Finish));
	}

	void GoScale ()
	{
		HOTween.To (t, Speed, new TweenParms ().Prop ("localScale", mBoolean == true ? NextVec : SaveVec, isRelative).Ease (mAnimation).OnStepComplete(Finish));	
	}

	void GoRotation ()
	{
		HOTween.To (t, Speed, new TweenParms ().Prop ("rotation", mBoolean == true ? NextQuat : SaveQuat, isRelative).Ease (mAnimation).OnStepComplete(Finish));	
	}
	#endregion
	void Finish()
	{
		Active = false;
		print("asd");
	}
}
