/*
 * Drives the in-game end and pause screens. GameOver hides the banner, shows the game-over menu,
 * copies the distance text into the score and saves it as BestScore when it beats the value read
 * in Start. PuseGame toggles the pause menu, time scale and global audio volume.
 */
using UnityEngine;
using System.Collections;
using CnControls;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using DecalSystem;

public class InGameScript_Ui : MonoBehaviour
{
    private int CameraChange = 0;
    public GameObject GameOleverMenu;
    public Text ScoreT;
    public Text TotalD;
    int BestScore;
    int CurrentScore;
    public GameObject DashUi;
    public GameAds HideBanner;
    public Button Gas;
    public GameObject GamePuseMenu;

    public void GameOver()
    {
        HideBanner.HideBanner();
        GameOleverMenu.SetActive(true);

        ScoreT.text = TotalD.text;
        // int.Parse throws unless TotalD holds a whole number, so the distance display must show
        // one.
        CurrentScore = int.Parse(ScoreT.text);
        Debug.Log("CurrentScore  : " + CurrentScore);
        // The in-memory BestScore is not updated here, so a second GameOver in the same scene
        // still compares against the value loaded in Start.
        if (BestScore < CurrentScore)
        {
            PlayerPrefs.SetInt("BestScore", CurrentScore);

        }
        SetAtchevments();
        DashUi.SetActive(false);
       
        StartCoroutine(waitButtons());
    }
    void Start()
    {
        Time.timeScale = 1;
        BestScore = PlayerPrefs.GetInt("BestScore");
        Debug.Log("BestScore  : " + BestScore);
    }
    IEnumerator waitButtons()
    {
        yield return new WaitForSeconds(3);
        Time.timeScale = 1;

    }


    public void ShareGame()
    {

    }

    public void ChanegeCamera()
    {
        if (CameraChange == 0)
        {

        }
        else if (CameraChange == 1)
        {

        }
    }
    /// <summary>
    /// Code 1 pauses and code 2 resumes; any other value does nothing.
    /// </summary>
    public void PuseGame(int opr)
    {
        if (opr == 1)
        {
            GamePuseMenu.SetActive(true);
            DashUi.SetActive(false);
            Time.timeScale = 0;
   
            AudioListener.volume = 0;


        }
        else if (opr == 2)
        {
            GamePuseMenu.SetActive(false);
            DashUi.SetActive(true);
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }
    }

    public void SetAtchevments()
    {
       
    }
}
