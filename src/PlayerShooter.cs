/*
 * Each frame, a press of either on-screen button or its matching cInput key casts a ray through
 * the screen centre and dispatches on the tag of the hit object's parent, or of the hit object
 * itself when it has no parent. Button A calls a handler with Active true and button B with false,
 * and each handler drives a component on the hit cube. Pick-up cubes act as an inventory: A
 * shrinks a cube into storage and B places the newest stored cube next to the face that was hit.
 * CubesGiveUp, Cubes and GivingUpCube link the pick-up handler to the DestroyCube tween callback.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using System.Collections.Generic;


public class PlayerShooter : MonoBehaviour {
    public VCButtonNgui ButtonA;
    public VCButtonNgui ButtonB;
    public int Cubes;
    public LayerMask Layer;

    /// <summary>
    /// The cube most recently queued for pick-up, which DestroyCube parks when its shrink tween
    /// ends.
    /// </summary>
    private GameObject GivingUpCube;
    private CharacterController mCharacterController;
    /// <summary>
    /// Cubes queued for pick-up, oldest first. Entries stay here while parked so that placement can
    /// reuse them.
    /// </summary>
    private List<GameObject> CubesGiveUp = new List<GameObject>();

    // Use this for initialization
    void Start () {
	    // KillZone reads this as the respawn point. It is taken before any checkpoint move, so it
	    // keeps the scene's starting position.
	    KillZone.StartPos = transform.parent.position;

	    mCharacterController = transform.root.GetComponent<CharacterController>();

	    // A zero vector means no checkpoint has been reached, so the player stays at the scene
	    // position.
	    if (CheckPointSystem.Point != Vector3.zero)
	    {
	        transform.parent.position = CheckPointSystem.Point;
	    }
	}
	
	// Update is called once per frame
    void Update()
    {
        if ((ButtonA.PressBeganThisFrame) || cInput.GetKeyDown("ButtonA"))
        {
            print("OnButtonA");
            OnButtonA();
        }

        if ((ButtonB.PressBeganThisFrame) || cInput.GetKeyDown("ButtonB"))
        {
            print("OnButtonB");
            OnButtonB();
        }

    }
    
    private void OnButtonA()
    {
        // Integer division puts the ray through the screen centre, so the cube under the crosshair
        // is what gets hit.
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity, Layer))
        {
            // Cubes that are parts of a larger object, such as Rubik pieces, carry their type tag
            // on the parent. CubeRubik is only matched on a parent and CubeLaser only on a
            // parent-less object.
            if (hit.transform.parent)
            {
                switch (hit.transform.parent.tag)
                {
                    case "CubeRubik":
                        AudioController.Play("Fire", transform);
                        OnCubeRubik(hit,true);
                        break;
                    case "CubeJump":
                        AudioController.Play("Fire", transform);
                        OnCubeJump(hit, true);
                        break;
                    case "CubePickUp":
                        AudioController.Play("Fire", transform);
                        OnCubePickUp(hit, true);
                        break;
                    case "CubeUse":
                        AudioController.Play("Fire", transform);
                        OnCubeUse(hit, true);
                        break;
                    case "CubeStretch":
                        AudioController.Play("Fire", transform);
                        OnCubeStretch(hit, true);
                        break;
                    default:
                        AudioController.Play("FireError", transform);
                        break;
                }
            }
            else
            {
                switch (hit.transform.tag)
                {
                    case "CubeJump":
                        AudioController.Play("Fire", transform);
                        OnCubeJump(hit,true);
                        break;
                    case "CubePickUp":
                        AudioController.Play("Fire", transform);
                        OnCubePickUp(hit, true);
                        break;
                    case "CubeUse":
                        AudioController.Play("Fire", transform);
                        OnCubeUse(hit, true);
                        break;
                    case "CubeStretch":
                        AudioController.Play("Fire", transform);
                        OnCubeStretch(hit, true);
                        break;
                    case "CubeLaser":
                        AudioController.Play("Fire", transform);
                        OnCubeLaser(hit, true);
                        break;
                    default:
                        AudioController.Play("FireError", transform);
                        break;
                }
            }
        }
        else
        {
            // A miss within the Layer mask plays the error sound, the same as an unknown tag.
            AudioController.Play("FireError", transform);
        }
    }

    private void OnButtonB()
    {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity, Layer))
        {
            if (hit.transform.parent)
            {
                switch (hit.transform.parent.tag)
                {
                    case "CubeRubik":
                        AudioController.Play("Fire", transform);
                        OnCubeRubik(hit,false);
                        break;
                    case "CubeJump":
                        AudioController.Play("Fire", transform);
                        OnCubeJump(hit, false);
                        break;
                    case "CubePickUp":
                        AudioController.Play("Fire", transform);
                        OnCubePickUp(hit, false);
                        break;
                    case "CubeUse":
                        AudioController.Play("Fire", transform);
                        OnCubeUse(hit, false);
                        break;
                    case "CubeStretch":
                        AudioController.Play("Fire", transform);
                        OnCubeStretch(hit, false);
                        break;
                    default:
                        AudioController.Play("FireError", transform);
                        break;
                }
            }
            else
            {
                switch (hit.transform.tag)
                {
                    case "CubeJump":
                        AudioController.Play("Fire", transform);
                        OnCubeJump(hit, false);
                        break;
                    // Without a parent, B places a cube only when the hit object is tagged
                    // CubeSetPickUp, whereas A looks for CubePickUp.
                    case "CubeSetPickUp":
                        AudioController.Play("Fire", transform);
                        OnCubePickUp(hit, false);
                        break;
                    case "CubeUse":
                        AudioController.Play("Fire", transform);
                        OnCubeUse(hit, false);
                        break;
                    case "CubeStretch":
                        AudioController.Play("Fire", transform);
                        OnCubeStretch(hit, false);
                        break;
                    case "CubeLaser":
                        AudioController.Play("Fire", transform);
                        OnCubeLaser(hit, false);
                        break;
                    default:
                        AudioController.Play("FireError", transform);
                        break;
                }
            }
        }
        else
        {
            AudioController.Play("FireError", transform);
        }
    }
    
    private void OnCubeJump(RaycastHit hit, bool Active)
    {
        // The GreenJumpCube is looked up among children, so it may sit below the hit transform.
        GreenJumpCube greenJumpCube = hit.transform.GetComponentInChildren<GreenJumpCube>();

        // Activa/Desactiva
        if (Active)
        {
            // Button A calls OnDisable and button B calls OnActive.
            greenJumpCube.OnDisable();
        }
        else
        {
            greenJumpCube.OnActive();
        }
    }

    private void OnCubePickUp(RaycastHit hit, bool Active)
    {
        if (Active)
        {
            // A cube still shrinking from an earlier press is already listed and counted.
            if (CubesGiveUp.Contains(hit.transform.gameObject)) return;

            // The tween callback takes no argument, so the cube to park is passed through this
            // field.
            GivingUpCube = hit.transform.gameObject;

            CubesGiveUp.Add(GivingUpCube);

            // Animacion
            HOTween.To(hit.transform, 0.2f, new TweenParms().
            Prop("localScale", new Vector3(0, 0, 0)).
            Prop("rotation", new Vector3(-360, -360, -360), true).
            Ease(EaseType.Linear).
            OnStepComplete(DestroyCube));
        }
        else
        {
            // Instancia el cubo
            if (Cubes > 0)
            {
                bool HaveObject = false;

                // Posicion
                var position = hit.collider.transform.position;
                // One unit out from the hit cube's centre along the face normal. For example, a
                // cube at (3,0,5) hit on its top face (normal 0,1,0) gives (3,1,5).
                position = position + hit.normal;

                // Detecta los Triggers
                var hitColliders = Physics.OverlapSphere(position, 0.9F);
                for (var i = 0; i < hitColliders.Length; i++)
                {
                    // Si eta cerca de un Puntero Laser
                    if (hitColliders[i].gameObject.layer == 30)
                    {
                        HaveObject = true;
                    }
                    if (hitColliders[i].CompareTag("CubeDrag"))
                    {
                        HaveObject = true;
                    }
                    if (hitColliders[i].CompareTag("CubeIce"))
                    {
                        HaveObject = true;
                    }
                }

                 // Esta en el aire
                 if (!mCharacterController.isGrounded)
                 {
                     HaveObject = true;
                 }

                if (!HaveObject)
                {
                    // Cubes counts only finished pick-ups, so index Cubes-1 is the newest finished
                    // cube, even if a later one is still shrinking. With two stored cubes, index 1
                    // is reused and then removed.
                    CubesGiveUp[Cubes - 1].transform.position = position;

                    // Animacion
                    HOTween.To(CubesGiveUp[Cubes - 1].transform, 0.2f, new TweenParms().
                    Prop("localScale", new Vector3(1f, 1f, 1f)).
                    Prop("rotation", new Vector3(360, 360, 360), true).
                    Ease(EaseType.Linear));

                    Cubes = Cubes - 1;
                    // Cubes is decremented first, so this removes the entry that was just placed.
                    CubesGiveUp.RemoveAt(Cubes);
                }
            }
        }
    }

    void DestroyCube()
    {
        // The count rises only when the shrink animation ends, so a cube cannot be placed
        // mid-animation.
        Cubes = Cubes + 1;
        // The cube is parked far away rather than destroyed, because placement later moves this
        // same object back.
        GivingUpCube.transform.position = new Vector3(2000,2000,2000);
    }

    private void OnCubeUse(RaycastHit hit, bool Active)
    {
        // Button A maps to OnPressA and B to OnPressB on the hit object's CubeUse.
        CubeUse cubeStretch = hit.transform.GetComponent<CubeUse>();

        // Activa/Desactiva
        if (Active)
        {
            cubeStretch.OnPressA();
        }
        else
        {
            cubeStretch.OnPressB();
        }
    }

    private void OnCubeStretch(RaycastHit hit, bool Active)
    {
        vp_MovingPlatform platform = hit.transform.GetComponent<vp_MovingPlatform>();

        // Activa/Desactiva
        if (Active)
        {
            // Waypoints are stepped between 0 and 4. From 2, A goes to 3, and at 4 it does
            // nothing.
            if (platform.TargetedWaypoint != 4)
            {
                platform.GoTo(platform.TargetedWaypoint + 1);
            }

            // Logs the waypoint index after the step.
            print(platform.TargetedWaypoint);
        }
        else
        {
            // At 0, B does nothing. Otherwise it steps back one waypoint.
            if (platform.TargetedWaypoint != 0)
            {
                platform.GoTo(platform.TargetedWaypoint - 1);
            }

            print(platform.TargetedWaypoint);
        }
    }

    private void OnCubeRubik(RaycastHit hit, bool Active)
    {
        // The CubeRubik component sits on the parent, matching the parent-tag dispatch.
        CubeRubik cubeRubik = hit.transform.parent.GetComponent<CubeRubik>();

        // Activa/Desactiva
        if (Active)
        {
            // With A, hitting any of the four Up corner pieces rotates up and any other piece
            // rotates down.
            if (hit.transform.name == "UpLeftBack" || hit.transform.name == "UpLeftForward" ||
                hit.transform.name == "UpRightBack" || hit.transform.name == "UpRightForward")
            {
                cubeRubik.OnRotateUp();
            }
            else
            {
                cubeRubik.OnRotateDown();
            }
            
        }
        else
        {
            // With B, the four Left pieces rotate left and all others rotate right.
            if (hit.transform.name == "UpLeftForward" || hit.transform.name == "DownLeftForward" ||
                hit.transform.name == "UpLeftBack" || hit.transform.name == "DownLeftBack")
            {
                cubeRubik.OnRotateLeft();
            }
            else
            {
                cubeRubik.OnRotateRight();
            }
        }
    }

    private void OnCubeLaser(RaycastHit hit, bool Active)
    {
        // A rotates the laser cube left and B rotates it right.
        CubeLaser cubeLaser = hit.transform.GetComponent<CubeLaser>();

        // Activa/Desactiva
        if (Active)
        {
            cubeLaser.RotateLeft();
        }
        else
        {
            cubeLaser.RotateRight();
        }
    }
}
