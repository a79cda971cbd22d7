/*
 * In Awake, a stored Lang of 1 switches this Text to the BEBAS font from Resources, FontSizex and
 * EnText, and aligns it lower left if LeftRight is set; any other value leaves the Text as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangScripts : MonoBehaviour
{

    public string EnText;
    public int FontSizex = 64;
    public bool LeftRight;

    Text TextUi;
    int Lang;

    // Use this for initialization
    void Awake()
    {
        
        Lang= PlayerPrefs.GetInt("Lang");
        TextUi = GetComponent<Text>();
        
        if(Lang == 1)
        {
            TextUi.font = Resources.Load("BEBAS") as Font;
            TextUi.fontSize = FontSizex;
            TextUi.text = EnText;
            if(LeftRight == true)
            {
                TextUi.alignment = TextAnchor.LowerLeft;
            }
        }
    }


}
