using UnityEngine;
using UnityEngine.UI;
using uPIe;


[RequireComponent (typeof (uPIeMenu))]
public class CustomInputMouse : MonoBehaviour {

    uPIeMenu menu;


    void Awake() {

        //get reference to the populated menu class
        menu = GetComponent <uPIeMenu>();
    }

    void Start() {

        //deactivate gamepad control
        menu.ControlWithGamepad = false;

        //tell the system to use our custom CustomInput vector instead of its own input handler
        menu.UseCustomInputSystem = true;
    }

    /// <summary>
    /// the mouse position is in screen pixels from the bottom-left corner, not a -1..1 direction
    /// like the gamepad vector.
    /// </summary>
    void Update() {

        //update our input vector with the current mouse position
        menu.CustomInput = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    }
}
