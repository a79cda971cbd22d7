/*
 * Stores Lang as 0 from Ar or 1 from En; LangScripts and LangSprite read it only in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangSwitch : MonoBehaviour
{

    // Use this for initialization
    void Awake ()
    {
		
	}

    public void Ar()
    {
        PlayerPrefs.SetInt("Lang", 0);
    }

    public void En()
    {
        PlayerPrefs.SetInt("Lang", 1);
    }
}
