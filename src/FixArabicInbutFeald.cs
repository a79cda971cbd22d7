/*
 * Runs the typed text through ArabicFixer and shows the result in FakeText, a separate label.
 */
using UnityEngine;
using ArabicSupport;
using UnityEngine.UI;

public class FixArabicInbutFeald : MonoBehaviour
{
    public Text FakeText;
    public FixArabicInbutFeald()
    {

    }

    public void FixInput(string text)
    {
        FakeText.text = ArabicFixer.Fix(text, false, false);
    }

}
