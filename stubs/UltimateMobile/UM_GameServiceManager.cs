// Stand-in for Ultimate Mobile game services (sign-in, leaderboards, achievements: kept and reported)
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UM_ConnectionState { DISCONNECTED, CONNECTED }

public class UM_Player
{
    public string Name;
}

public class BaseIOSFeaturePreview : MonoBehaviour { }

public class UM_GameServiceManager
{
    public static readonly UM_GameServiceManager Instance = new UM_GameServiceManager();
    public static Action OnPlayerConnected, OnPlayerDisconnected;
    public UM_ConnectionState ConnectionSate;
    public UM_Player Player;
    public readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();
    public readonly HashSet<string> Achievements = new HashSet<string>();

    static void Report(string what) => Debug.Log("Game service: " + what);

    // Signs in the local account.
    public void Connect()
    {
        if (ConnectionSate == UM_ConnectionState.CONNECTED) return;
        // Sign-in here is immediate and silent, using the operating-system user name. The real
        // services sign in asynchronously, with their own account.
        Player = new UM_Player { Name = Environment.UserName };
        ConnectionSate = UM_ConnectionState.CONNECTED;
        Report("connected as " + Player.Name);
        OnPlayerConnected?.Invoke();
    }

    public void SubmitScore(string leaderBoardId, long score)
    {
        BestScores[leaderBoardId] = Math.Max(score, BestScores.GetValueOrDefault(leaderBoardId, long.MinValue));
        Report("score " + score + " submitted to " + leaderBoardId + ", best " + BestScores[leaderBoardId]);
    }

    public void UnlockAchievement(string id)
    {
        Achievements.Add(id);
        Report("achievement " + id + " unlocked");
    }

    /// <summary>
    /// Only logs; no leaderboard screen opens.
    /// </summary>
    public void ShowLeaderBoardsUI() => Report("leaderboards shown");

    public void ShowLeaderBoardUI(string id) => Report("leaderboard " + id + " shown"
        + (BestScores.TryGetValue(id, out long best) ? ", best " + best : ""));

    public void ShowAchievementsUI() => Report("achievements shown, unlocked: " + string.Join(", ", Achievements));
}
