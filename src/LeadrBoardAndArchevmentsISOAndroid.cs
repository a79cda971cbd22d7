/*
 * Signs the player in through the cross-platform game service manager and submits the saved best
 * score once connected. Start waits three seconds, reads the "BestScore" int, starts connecting,
 * and then subscribes the handlers. Because Connect runs before the subscription, Start also
 * checks the state and calls the connect handler itself if already connected. On connection the
 * score is submitted to leaderBoardId and the player's name is saved under "playerName".
 */
using UnityEngine;
using System.Collections;

public class LeadrBoardAndArchevmentsISOAndroid : BaseIOSFeaturePreview {


    public int hiScore = 100;
    string leaderBoardId = "LeadersFuckers";
    private string Achevment_1 = "Ach1";
    private string Achevment_2 = "Ach2";
    private string Achevment_3 = "Ach3";
    private string Achevment_4 = "Ach4";
    private string Achevment_5 = "Ach5";

    IEnumerator Start()
    {
        
        
        yield return new WaitForSeconds(3);

        // This overwrites the inspector default of 100, and PlayerPrefs returns 0 when no best
        // score was saved.
        hiScore = PlayerPrefs.GetInt("BestScore");
        UM_GameServiceManager.Instance.Connect();
        UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

        if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
        {
            OnPlayerConnected();
        }
    }


    void OnDestroy()
    {
        UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
    }

    //open the ui
    public void ShowLeadersFuckers()
    {

        UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
        // Opens the list of all leaderboards first and then the single board for leaderBoardId.
        UM_GameServiceManager.Instance.ShowLeaderBoardUI(leaderBoardId);
    }
    public  void  ShowAchevments()
    {
       
        UM_GameServiceManager.Instance.ShowAchievementsUI();
    }

    public static void UnlockArchevments(string Arch)
    {
        UM_GameServiceManager.Instance.UnlockAchievement(Arch);
    }


    private void OnPlayerConnected()
    {
        UM_GameServiceManager.Instance.SubmitScore(leaderBoardId, hiScore);

        Debug.Log(UM_GameServiceManager.Instance.Player.Name);

        PlayerPrefs.SetString("playerName", UM_GameServiceManager.Instance.Player.Name);

    }


    private void OnPlayerDisconnected()
    {

    }


}
