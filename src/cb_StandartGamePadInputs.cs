/*
 * Binds movement, look, jump, action, pick-up and GUI inputs to the second joystick's axes and
 * buttons, then builds four axes from pairs of those named keys.
 */
using UnityEngine;

public class cb_StandartGamePadInputs : MonoBehaviour {
	// Use this for initialization
	void Start () {
        cInput.SetKey("MoveUp", "Joy2 Axis 2-");
        cInput.SetKey("MoveDown", "Joy2 Axis 2+");
        cInput.SetKey("MoveLeft", "Joy2 Axis 1-");
        cInput.SetKey("MoveRight", "Joy2 Axis 1+");

        cInput.SetKey("LookUp", "Joy2 Axis 3-");
        cInput.SetKey("LookDown", "Joy2 Axis 3+");
        cInput.SetKey("LookLeft", "Joy2 Axis 4-");
        cInput.SetKey("LookRight", "Joy2 Axis 4+");

        cInput.SetKey("Jump", "Joystick2Button1");

        cInput.SetKey("ButtonA", "Joy2 Axis 5-");
        cInput.SetKey("ButtonB", "Joy2 Axis 5+");
        cInput.SetKey("PickUp", "Joystick2Button3");

        cInput.SetKey("ShowGUI", "Joystick2Button2");

        // Axes refer to the key names set above, so the SetKey calls must run first. Each axis
        // lists the down or left key before the up or right one.
        cInput.SetAxis("VerticalMove", "MoveDown", "MoveUp");
        cInput.SetAxis("HorizontalMove", "MoveLeft", "MoveRight");
        cInput.SetAxis("VerticalLook", "LookDown", "LookUp");
        cInput.SetAxis("HorizontalLook", "LookLeft", "LookRight");
    }
}
