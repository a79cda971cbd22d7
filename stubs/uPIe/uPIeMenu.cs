// Stand-in for uPIe (pie menu: the option its input direction points at is selected; PingMenuDemo's extra buttons)
using UnityEngine;
using UnityEngine.UI;

namespace uPIe
{
    public class uPIeMenu : MonoBehaviour
    {
        public bool ControlWithGamepad, UseCustomInputSystem;
        public Button[] MenuOptions = new Button[0];
        public int SelectedPieceId = -1;
        Vector2 input;

        // Gamepad: a direction; mouse: a screen point, taken relative to the menu's centre.
        // Option 0 is at the top, the others follow clockwise.
        public Vector2 CustomInput
        {
            get => input;
            set
            {
                input = value;
                Vector2 d = ControlWithGamepad ? value : value - new Vector2(transform.position.x, transform.position.y);
                if (MenuOptions.Length == 0 || d.magnitude < (ControlWithGamepad ? 0.3f : 10f))
                {
                    SelectedPieceId = -1;
                    return;
                }
                float step = 360f / MenuOptions.Length;
                SelectedPieceId = (int)((Mathf.Atan2(d.x, d.y) * Mathf.Rad2Deg + 360 + step / 2) % 360 / step);
            }
        }

        public void ConfirmCurrentSelection()
        {
            if (SelectedPieceId >= 0) MenuOptions[SelectedPieceId].onClick.Invoke();
        }
    }
}

public class PingMenuDemo : MonoBehaviour
{
    public Button[] MoreButtons;
}
