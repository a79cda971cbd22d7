using UnityEngine;
using UnityEngine.UI;
using uPIe;


[RequireComponent (typeof (uPIeMenu))]
public class CustomInputGamepad : MonoBehaviour {

    uPIeMenu menu;


    /// <summary>
    /// Awake runs before Start, so the menu reference is set before Start changes its flags.
    /// </summary>
    void Awake() {

        //get reference to the populated menu class
        menu = GetComponent <uPIeMenu>();
    }

    void Start() {

        //activate gamepad control
        menu.ControlWithGamepad = true;

        //tell the system to use our custom CustomInput vector instead of its own input handler
        menu.UseCustomInputSystem = true;
    }

    /// <summary>
    /// raw axis values skip input smoothing, so the selection follows the stick at once.
    /// </summary>
    void Update() {

        //get the raw input from the horizontal axis
        float x = Input.GetAxisRaw("Horizontal");

        //get the raw input from the vertical axis
        float y = Input.GetAxisRaw("Vertical");

        //assign the input as our control vector
        menu.CustomInput = new Vector2(x, y);
    }
}
