/*
 * Each public method runs the incoming string through ArabicFixer.Fix with both flags false and
 * writes the result into its own Text field.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class InbutArabicFix : MonoBehaviour
{
    public Text SearchText;
    public Text PrivateRoomText;
    public Text PlayerNameText;

    public void SearchFix(string Str)
    {
        SearchText.text = ArabicFixer.Fix(Str, false, false);
    }

    public void PrivateRoomFix(string Str)
    {
        PrivateRoomText.text = ArabicFixer.Fix(Str, false, false);
    }

    public void PlayerNameFix(string Str)
    {
        PlayerNameText.text = ArabicFixer.Fix(Str, false, false);
    }
}
