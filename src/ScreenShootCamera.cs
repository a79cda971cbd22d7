/*
 * Captures the full screen with the listed objects hidden and one overlay shown, and hands the
 * image to the native share sheet. The coroutine hides the objects and the banner ad, then waits
 * for the end of the frame so that the new state is rendered. It then reads the pixels into a
 * texture, shares it, destroys it and restores everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenShootCamera : MonoBehaviour
{
    public GameObject[] SetThemActiveFalse;

    public GameObject SetThemActiveTrue;

    public GameAds Gadds;



    public void ScreenShot()
    {
        
        StartCoroutine(PostScreenshot());

    }

    

    IEnumerator PostScreenshot()
    {


        foreach (GameObject  item in SetThemActiveFalse)
        {
            item.SetActive(false);
        }

        Gadds.HideBanner();

        SetThemActiveTrue.SetActive(true);
        yield return new WaitForEndOfFrame();


        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();


        UM_ShareUtility.ShareMedia("Hajwala", string.Empty, tex);


        Destroy(tex);

        SetThemActiveTrue.SetActive(false);


        foreach (GameObject item in SetThemActiveFalse)
        {
            item.SetActive(true);
        }


        Gadds.ShowBanner();


    }
}
