/*
 * Button handlers for sharing the game, opening social and store pages, and sharing a screenshot.
 * ShareGame sends a text built from a store search link and the saved best score. The other link
 * methods pass fixed URLs or app schemes to Application.OpenURL. The screenshot coroutine hides
 * the game UI, shows the logo, captures the frame after it renders, shares it and then restores
 * both objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UM_Social_NativeSharing : MonoBehaviour
{
    public GameObject GameUi;
    public GameObject HajwalaLogo;


    public void ShareGame()
    {       
        // The score follows five spaces and the word "Score" with no separator, so a best score of
        // 250 ends the text as "Score250", and PlayerPrefs gives 0 if nothing was saved.
        UM_ShareUtility.ShareMedia("SampleStudio", "https://play.google.com/store/search?q=sample%20studio" + "     " + "Score" + PlayerPrefs.GetInt("BestScore"));
    }
    


    public void InistaGram()
    {
        Application.OpenURL("https://www.instagram.com/samplestudio/");
    }

    public void RateGame()
    {

        Application.OpenURL("market://details?id=com.SampleStudio.SL");
    }

    public void QuavefenWib()
    {

        Application.OpenURL("http://www.samplestudio.example/");
    }


    public void HajwalaFb()
    {

        Application.OpenURL("fb://page/100000000000001");
    }
    public void quavefenTwiiter()
    {

        Application.OpenURL("twitter:///user?screen_name=SampleStudio");
    }
    public void NCS()
    {

        Application.OpenURL("https://www.youtube.com/user/NoCopyrightSounds");
    }
    public void ScreenShot()
    {

        StartCoroutine(PostScreenshot());

    }
    
    IEnumerator PostScreenshot()
    {
        GameUi.SetActive(false);
        HajwalaLogo.SetActive(true);
        yield return new WaitForEndOfFrame();


        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        UM_ShareUtility.ShareMedia("Hajwala", string.Empty, tex);

        Destroy(tex);

        GameUi.SetActive(true);
        HajwalaLogo.SetActive(false);


    }
}
