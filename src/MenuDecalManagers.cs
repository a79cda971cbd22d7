/*
 * Fills the garage menu's decal slots with the current car's saved stickers and converts colours
 * to and from hex. InetDecals clears every slot, then fills slots in order from the list saved
 * under CarName plus "Decal", stopping when the list or the slots run out.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using DecalSaveLoad;

public class MenuDecalManagers : MonoBehaviour
{
    public Image[] DecalSlots;
    public Sprite[] Stickers;

    public static Color Hex2RGB(string hex)
    {
        // E.g. "#FF8000" gives red 1, green 128/255 and blue 0, and alpha is always 1.
        int v = int.Parse(hex.TrimStart('#'), NumberStyles.HexNumber);
        return new Color((v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);
    }

    public static string ColorToHex(Color c)
    {
        return HexRGB.ColorToHex(c);
    }

    // Empties every slot, then shows the new car's saved stickers (the car's own LoadDecals may have run before this).
    public void InetDecals()
    {
        foreach (Image slot in DecalSlots)
        {
            slot.sprite = null;
        }
        string car = GetComponent<MainMenuScript>().newVehicle.GetComponent<ColorPickerTester>().CarName;
        List<Decalsserialization> saved = new DecalSaveData().DeSerializeDecals(car + "Decal", false);
        for (int i = 0; saved != null && i < saved.Count && i < DecalSlots.Length; i++)
        {
            InetDecalStecersMenu(i, saved[i].DecalImage);
        }
    }

    public void InetDecalStecersMenu(int slot, int image)
    {
        DecalSlots[slot].sprite = Stickers[image];
    }
}
