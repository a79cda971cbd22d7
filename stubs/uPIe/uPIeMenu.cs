// Stand-in for uPIe (pie menu: the custom input vector its input scripts give it; PingMenuDemo's extra buttons)
using UnityEngine;
using UnityEngine.UI;

namespace uPIe
{
    public class uPIeMenu : MonoBehaviour
    {
        public bool ControlWithGamepad, UseCustomInputSystem;
        public Vector2 CustomInput;
    }
}

public class PingMenuDemo : MonoBehaviour
{
    public Button[] MoreButtons;
}
