/*
 * Connects a scene component to the Google Play services plugin to show leaderboards and
 * achievements. Start waits two seconds, reads the saved score, subscribes five handlers to
 * connection and leaderboard events, and asks the plugin to load leaderboard data. OnDestroy
 * removes the same five handlers. When a scores list arrives, the board for LEADERBOARD_ID is
 * looked up, and its entries and the current player's score are written to the log.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class LeaderBoardAndArch : MonoBehaviour
{

    /// <summary>
    /// For leaderboorad
    /// </summary>
    #region Leardboard

    const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
    private GPLeaderBoard loadedLeaderBoard;
    /// <summary>
    /// Holds the float saved under the "Score" key, read in Start; PlayerPrefs returns 0 when the
    /// key is missing.
    /// </summary>
    private float score;


    private
    static LeaderBoardAndArch LLeaderBoardAndArch = null;
    #endregion

    private static bool IsInitialized = false;
    /// <summary>
    /// These two fields are used only for the current player's score lookup, while the full list is
    /// always read as public and all time.
    /// </summary>
    private GPCollectionType displayCollection = GPCollectionType.COLLECTION_SOCIAL;
    private GPBoardTimeSpan displayTime = GPBoardTimeSpan.ALL_TIME;

    IEnumerator Start()
    {

        // Start runs as a coroutine, so the subscriptions and the load request happen two seconds
        // after the component starts.
        yield return new WaitForSeconds(2);
        score = PlayerPrefs.GetFloat("Score");
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
        GooglePlayManager.ActionScoreSubmited += OnScoreSbumitted;
        GooglePlayManager.ActionScoresListLoaded += ActionScoreRequestReceived;

        // If the player connected before the handler was attached, that event has already fired,
        // so the handler is called directly.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            OnPlayerConnected();
        }

        ConncetButtonPress();
        loadLeaderBoards();


    }

    void OnDestroy()
    {
        // The events are reached through the types rather than an instance, so unsubscribing stops
        // them from calling into a destroyed component.
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
        GooglePlayManager.ActionScoreSubmited -= OnScoreSbumitted;
        GooglePlayManager.ActionScoresListLoaded -= ActionScoreRequestReceived;
    }

    /// <summary>
    /// Open UI for leaderboard
    /// </summary>
    public void OpenUI()
    {
        GooglePlayManager.Instance.ShowLeaderBoardsUI();
    }
    public void OpenUIArch()
    {
        GooglePlayManager.Instance.ShowAchievementsUI();
    }
    /// <summary>
    /// Handles a loaded scores list; nothing is logged when the service has no such leaderboard.
    /// </summary>
    private void ActionScoreRequestReceived(GooglePlayResult obj)
    {
        loadedLeaderBoard = GooglePlayManager.Instance.GetLeaderBoard(LEADERBOARD_ID);
        // With no board cached for the id, the handler logs a message and returns before reading
        // any scores.
        if (loadedLeaderBoard == null)
        {
            Debug.Log("No Leaderboard found");
            return;
        }

        //selecting leaderboard entries for bottom of list
        List<GPScore> allScores = loadedLeaderBoard.GetScoresList(GPBoardTimeSpan.ALL_TIME, GPCollectionType.COLLECTION_PUBLIC);

        foreach (GPScore s in allScores)
        {
            Debug.Log("OnScoreUpdated " + s.rank + " " + s.playerId + " " + s.score);
        }

        
        //selecting local player score, for current possible contest collection and timespan. We loaded leaderboard on collection and timespan, if so. 
        GPScore score = loadedLeaderBoard.GetCurrentPlayerScore(displayTime, displayCollection);
        if (score != null)
            Debug.Log("currentPlayerScore: " + score.score +" rank:" +score.rank);

        
    }

    private void SubmitScore()
    {
       
    }
    private void OnPlayerDisconnected()
    {
    }
    private void OnPlayerConnected()
    {
       
        SubmitScore();
      
    }
    private void OnConnectionResult(GooglePlayConnectionResult result)
    {
        SubmitScore();
        Debug.Log(result.code);
    }

    private void ConncetButtonPress()
    {

        Debug.Log("GooglePlayManager State  -> " + GooglePlayConnection.state.ToString());

           SubmitScore();
       
    }


    private void OnScoreSbumitted(GP_LeaderboardResult result)
    {

    }
    public void showAchievementsUI()
    {
        GooglePlayManager.Instance.ShowAchievementsUI();
    }






    void loadLeaderBoards()
    {
        GooglePlayManager.Instance.LoadLeaderBoards();
        SA_StatusBar.text = "Loading Leader Boards Data...";
    }
}
