/*
 * Turns eight named child pieces into a small twisty puzzle. Each rotate call collects the four
 * children whose names mark one layer, reparents them under that layer's pivot and tweens the
 * pivot 90 degrees with HOTween. When the tween completes, the matching finish method renames the
 * four pieces to their new slots and returns them to this transform, so names keep describing
 * current positions and the next lookup finds the right pieces. Active blocks a second rotation
 * while one runs, and FindObj carries the moved pieces from start to finish. Each finish then
 * checks for a solved state.
 */
using UnityEngine;
using Holoville.HOTween;

public class CubeRubik : MonoBehaviour {

    /// <summary>
    /// When set, Update maps Q, A, W and S to the up, down, left and right rotations; Start clears
    /// it on any platform other than the Windows editor.
    /// </summary>
    public bool test;
    public GameObject UpRoot;
    public GameObject DownRoot;
    public GameObject LeftRoot;
    public GameObject RightRoot;

    /// <summary>
    /// Parallel to Messages: on solve Targets[i] receives Messages[i], so Messages needs at least
    /// as many entries as Targets.
    /// </summary>
    public GameObject[] Targets;
    public string[] Messages;

    Transform mTranform;
    /// <summary>
    /// Rotation lock, set when a rotation starts and cleared by its finish callback; once the
    /// puzzle is solved it is left set, so no further rotation starts.
    /// </summary>
    bool Active;

    /// <summary>
    /// Pieces moved by the current rotation, shared between an OnRotate method and its finish
    /// callback.
    /// </summary>
    Transform[] FindObj;

    public float SpeedRotate=0.3f;
    public EaseType mAnimation;

	void Start () 
    {
        mTranform = transform;
        if (Application.platform != RuntimePlatform.WindowsEditor)
            test = false;
    }

	void Update () 
    {
        if (test)
        {
            if (Input.GetKeyDown(KeyCode.Q))
                OnRotateUp();

		    if (Input.GetKeyDown(KeyCode.A))
                OnRotateDown();

            if (Input.GetKeyDown(KeyCode.W))
                OnRotateLeft();

            if (Input.GetKeyDown(KeyCode.S))
                OnRotateRight();
        }
	}

    public void OnRotateUp()
    {
        if (!Active)
        {
            Active = true;
            FindObj = new Transform[4];
            // FindChild gives null for an absent name, so each of these names must exist under
            // this transform or the reparenting below throws.
            FindObj[0] = mTranform.FindChild("UpLeftBack");
            FindObj[1] = mTranform.FindChild("UpLeftForward");
            FindObj[2] = mTranform.FindChild("UpRightBack");
            FindObj[3] = mTranform.FindChild("UpRightForward");

            // Setting parent keeps each piece's world pose, so the pieces turn with the pivot from
            // where they already are.
            FindObj[0].parent = UpRoot.transform;
            FindObj[1].parent = UpRoot.transform;
            FindObj[2].parent = UpRoot.transform;
            FindObj[3].parent = UpRoot.transform;

            // Relative 90-degree turn about local y; OnStepComplete fires when the tween ends and
            // runs the finish step.
            HOTween.To(UpRoot.transform, SpeedRotate, new TweenParms().Prop("localRotation", new Vector3(0, 90, 0), true).Ease(mAnimation).OnStepComplete(OnRotateUpFinish));
        }
    }
    void OnRotateUpFinish()
    {
        // Names move one slot around the layer for a quarter turn: UpLeftBack becomes UpRightBack,
        // UpLeftForward becomes UpLeftBack, UpRightBack becomes UpRightForward and UpRightForward
        // becomes UpLeftForward.
        FindObj[0].name = "UpRightBack";
        FindObj[1].name = "UpLeftBack";
        FindObj[2].name = "UpRightForward";
        FindObj[3].name = "UpLeftForward";

        // Pieces go back under this transform so the next rotation can find them by name; the
        // pivot keeps its accumulated rotation.
        FindObj[0].parent = mTranform;
        FindObj[1].parent = mTranform;
        FindObj[2].parent = mTranform;
        FindObj[3].parent = mTranform;
      
        Active = false;

        OnFinishCollectRubik();
    }

    public void OnRotateDown()
    {
        if (!Active)
        {
            Active = true;
            FindObj = new Transform[4];
            FindObj[0] = mTranform.FindChild("DownLeftBack");
            FindObj[1] = mTranform.FindChild("DownLeftForward");
            FindObj[2] = mTranform.FindChild("DownRightBack");
            FindObj[3] = mTranform.FindChild("DownRightForward");

            FindObj[0].parent = DownRoot.transform;
            FindObj[1].parent = DownRoot.transform;
            FindObj[2].parent = DownRoot.transform;
            FindObj[3].parent = DownRoot.transform;

            HOTween.To(DownRoot.transform, SpeedRotate, new TweenParms().Prop("localRotation", new Vector3(0, 90, 0), true).Ease(mAnimation).OnStepComplete(OnRotateDownFinish));
        }
    }
    void OnRotateDownFinish()
    {
        // Same quarter-turn cycle as the up layer, applied to the Down pieces.
        FindObj[0].name = "DownRightBack";
        FindObj[1].name = "DownLeftBack";
        FindObj[2].name = "DownRightForward";
        FindObj[3].name = "DownLeftForward";

        FindObj[0].parent = mTranform;
        FindObj[1].parent = mTranform;
        FindObj[2].parent = mTranform;
        FindObj[3].parent = mTranform;

        Active = false;

        OnFinishCollectRubik();
    }

    public void OnRotateLeft()
    {
        if (!Active)
        {
            Active = true;
            FindObj = new Transform[4];
            FindObj[0] = mTranform.FindChild("UpLeftForward");
            FindObj[1] = mTranform.FindChild("DownLeftForward");
            FindObj[2] = mTranform.FindChild("UpLeftBack");
            FindObj[3] = mTranform.FindChild("DownLeftBack");

            FindObj[0].parent = LeftRoot.transform;
            FindObj[1].parent = LeftRoot.transform;
            FindObj[2].parent = LeftRoot.transform;
            FindObj[3].parent = LeftRoot.transform;

            // Unlike the up and down layers, this tweens world rotation by 90 degrees about x.
            HOTween.To(LeftRoot.transform, SpeedRotate, new TweenParms().Prop("rotation", new Vector3(90, 0, 0), true).Ease(mAnimation).OnStepComplete(OnRotateLeftFinish));
        }
    }
    void OnRotateLeftFinish()
    {
        // Quarter-turn cycle of the left layer: UpLeftForward becomes UpLeftBack, DownLeftForward
        // becomes UpLeftForward, UpLeftBack becomes DownLeftBack and DownLeftBack becomes
        // DownLeftForward.
        FindObj[0].name = "UpLeftBack";
        FindObj[1].name = "UpLeftForward";
        FindObj[2].name = "DownLeftBack";
        FindObj[3].name = "DownLeftForward";

        FindObj[0].parent = mTranform;
        FindObj[1].parent = mTranform;
        FindObj[2].parent = mTranform;
        FindObj[3].parent = mTranform;
        
        // Unity's Vector3 equality is approximate; when the pivot reads as (x, 180, 180), its y
        // and z are set back to zero and x is kept.
        if (LeftRoot.transform.eulerAngles == new Vector3(LeftRoot.transform.eulerAngles.x, 180, 180))
        {
            LeftRoot.transform.eulerAngles = new Vector3(LeftRoot.transform.eulerAngles.x, 0, 0);
        }

        Active = false;

        OnFinishCollectRubik();
    }

    public void OnRotateRight()
    {
        if (!Active)
        {
            Active = true;
            FindObj = new Transform[4];
            FindObj[0] = mTranform.FindChild("UpRightForward");
            FindObj[1] = mTranform.FindChild("DownRightForward");
            FindObj[2] = mTranform.FindChild("UpRightBack");
            FindObj[3] = mTranform.FindChild("DownRightBack");

            FindObj[0].parent = RightRoot.transform;
            FindObj[1].parent = RightRoot.transform;
            FindObj[2].parent = RightRoot.transform;
            FindObj[3].parent = RightRoot.transform;

            HOTween.To(RightRoot.transform, SpeedRotate, new TweenParms().Prop("rotation", new Vector3(90, 0, 0), true).Ease(mAnimation).OnStepComplete(OnRotateRightFinish));
        }
    }
    void OnRotateRightFinish()
    {
        // The right layer uses the same name cycle as the left one.
        FindObj[0].name = "UpRightBack";
        FindObj[1].name = "UpRightForward";
        FindObj[2].name = "DownRightBack";
        FindObj[3].name = "DownRightForward";

        FindObj[0].parent = mTranform;
        FindObj[1].parent = mTranform;
        FindObj[2].parent = mTranform;
        FindObj[3].parent = mTranform;

        // Same yaw and roll reset as the left pivot.
        if (RightRoot.transform.eulerAngles == new Vector3(RightRoot.transform.eulerAngles.x, 180, 180))
        {
            RightRoot.transform.eulerAngles = new Vector3(RightRoot.transform.eulerAngles.x, 0, 0);
        }

        Active = false;

        OnFinishCollectRubik();
    }

    /// <summary>
    /// Solved check: looks up the four Forward pieces and requires each to sit on layer 20; a
    /// single piece on another layer fails it.
    /// </summary>
    void OnFinishCollectRubik()
    {
        bool mActive = true;
        FindObj = new Transform[4];
        FindObj[0] = mTranform.FindChild("UpRightForward");
        FindObj[1] = mTranform.FindChild("DownRightForward");
        FindObj[2] = mTranform.FindChild("UpLeftForward");
        FindObj[3] = mTranform.FindChild("DownLeftForward");
        for (int i = 0; i < FindObj.Length; i++)
        {
            if (FindObj[i].gameObject.layer != 20)
            {
                 mActive = false;
            }
        }

        if (mActive)
        {
            print("CollectRubik");
            // Active stays true here, so every later OnRotate call is ignored.
            Active = true;
            for (int i = 0; i < Targets.Length; i++)
            {
                // DontRequireReceiver lets a target with no matching method pass without an error.
                Targets[i].SendMessage(Messages[i], SendMessageOptions.DontRequireReceiver);
            }

            AudioController.Play("CubeRubik");

        }
    }
}
