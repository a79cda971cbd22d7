// Stand-in for HSV Picker (the picker's change event; HexRGB's hex text)
using UnityEngine;
using UnityEngine.Events;

public class HSVPicker : MonoBehaviour
{
    [System.Serializable]
    public class ColorChangedEvent : UnityEvent<Color> { }

    public ColorChangedEvent onValueChanged = new ColorChangedEvent();

    // The picker's hex text field: "#RRGGBB" typed in, read as the game reads its saved hex.
    public void AssignHex(string hex) => onValueChanged.Invoke(MenuDecalManagers.Hex2RGB(hex));
}

public static class HexRGB
{
    // "#RRGGBB", upper-case hex, each channel rounded from 0..1 to 0..255
    public static string ColorToHex(Color color) => "#" + Hex(color.r) + Hex(color.g) + Hex(color.b);

    static string Hex(float v) => Mathf.RoundToInt(Mathf.Clamp01(v) * 255).ToString("X2");
}
