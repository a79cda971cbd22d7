// Stand-in for Android Native's Google Play services (connection state, leaderboards; requests reported)
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }
public enum GPCollectionType { COLLECTION_PUBLIC, COLLECTION_SOCIAL }
public enum GPBoardTimeSpan { ALL_TIME }

public class GooglePlayResult { }
public class GP_LeaderboardResult : GooglePlayResult { }

public class GooglePlayConnectionResult
{
    public int code;
}

public class GPScore
{
    public int rank;
    public string playerId;
    public long score;
}

public class GPLeaderBoard
{
    public List<GPScore> Scores = new List<GPScore>();
    public string PlayerId;

    public List<GPScore> GetScoresList(GPBoardTimeSpan span, GPCollectionType collection) => Scores;

    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection) => Scores.Find(s => s.playerId == PlayerId);
}

// Nothing in the scripts connects, so the state stays disconnected.
public static class GooglePlayConnection
{
    public static Action ActionPlayerConnected, ActionPlayerDisconnected;
    public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
    public static GPConnectionState State => state;
}

public class GooglePlayManager
{
    public static readonly GooglePlayManager Instance = new GooglePlayManager();
    public static Action<GP_LeaderboardResult> ActionScoreSubmited;
    public static Action<GooglePlayResult> ActionScoresListLoaded;

    /// <summary>
    /// Only logs, where Android Native opens Google Play's leaderboards screen.
    /// </summary>
    public void ShowLeaderBoardsUI() => Debug.Log("Google Play: leaderboards shown");

    /// <summary>
    /// Only logs, where the plugin opens the achievements screen.
    /// </summary>
    public void ShowAchievementsUI() => Debug.Log("Google Play: achievements shown");

    public readonly Dictionary<string, GPLeaderBoard> LeaderBoards = new Dictionary<string, GPLeaderBoard>();

    public GPLeaderBoard GetLeaderBoard(string id) => LeaderBoards.GetValueOrDefault(id);

    // Host: a player's score on the service's board id ("me" is this device's player); ranks follow the scores.
    public void AddScore(string id, string player, long score)
    {
        if (!LeaderBoards.TryGetValue(id, out GPLeaderBoard b)) LeaderBoards[id] = b = new GPLeaderBoard { PlayerId = "me" };
        b.Scores.RemoveAll(s => s.playerId == player);
        b.Scores.Add(new GPScore { playerId = player, score = score });
        b.Scores.Sort((x, y) => y.score.CompareTo(x.score));
        for (int i = 0; i < b.Scores.Count; i++) b.Scores[i].rank = i + 1;
    }

    public void LoadLeaderBoards()
    {
        Debug.Log("Google Play: leaderboards loaded");
        // Fetches nothing and fires the callback at once with a bare result, unlike the plugin,
        // which loads the boards from Google Play.
        ActionScoresListLoaded?.Invoke(new GooglePlayResult());
    }
}

public static class SA_StatusBar
{
    public static string text
    {
        set => Debug.Log("Status: " + value);
    }
}
