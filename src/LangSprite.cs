/*
 * In Awake, a stored Lang of 1 replaces this Image's sprite with EnSprite; any other value keeps
 * the original.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangSprite : MonoBehaviour
{

    public Sprite EnSprite;

    int Lang;

    // Use this for initialization
    
    void Awake ()
    {
        Lang = PlayerPrefs.GetInt("Lang");

        if(Lang == 1)
        {
            
            gameObject.GetComponent<Image>().sprite = EnSprite;
        }

    }
}
