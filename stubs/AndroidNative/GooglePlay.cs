// Stands in for the Android services plugin's Google Play games services: sign-in, leaderboards
// and achievements. Nothing reaches Google: the local player signs in at once, scores and
// achievements are kept for the run, and each call prints one line saying what it did.
using System;
using System.Collections.Generic;
using System.Linq;

public class GooglePlayConnectionResult
{
    public bool IsSuccess;
    public int code;
}

public class GooglePlayConnection
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public static GooglePlayConnection Instance { get; } = new GooglePlayConnection();

    public bool IsConnected { get; private set; }

    public void Connect()
    {
        // Signs in and raises the result event before Connect returns, whereas real sign-in
        // answers later through the device.
        IsConnected = true;
        Console.WriteLine("Google Play: local player signed in");
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { IsSuccess = true });
    }
}

public class GooglePlayResult
{
    public bool IsSucceeded;
    public string Message;
}

public class GP_LeaderboardResult : GooglePlayResult
{
    public GPLeaderBoard Leaderboard;
}

public enum GPBoardTimeSpan { ALL_TIME }

public enum GPCollectionType { GLOBAL }

public class GPScore
{
    public long LongScore;
}

public class GPLeaderBoard
{
    internal long best;

    public string Id { get; internal set; }

    /// <summary>
    /// Ignores span and collection and gives the best submitted score, whereas a real board holds
    /// scores for each span and collection.
    /// </summary>
    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection) => new GPScore { LongScore = best };
}

public class GooglePlayManager
{
    public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;
    public static event Action<GooglePlayResult> ActionAchievementsLoaded;
    public static event Action<GP_LeaderboardResult> ActionScoreSubmited;

    public static GooglePlayManager Instance { get; } = new GooglePlayManager();

    readonly Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();

    /// <summary>The ids of the achievements the player has unlocked.</summary>
    public List<string> Achievements { get; } = new List<string>();

    public void LoadLeaderBoards()
    {
        GooglePlayResult result = Loaded("leaderboards", string.Join(", ", boards.Values.Select(b => b.Id + " " + b.best)));
        ActionLeaderboardsLoaded?.Invoke(result);
    }

    public void LoadAchievements()
    {
        GooglePlayResult result = Loaded("achievements", string.Join(", ", Achievements));
        ActionAchievementsLoaded?.Invoke(result);
    }

    static GooglePlayResult Loaded(string what, string held)
    {
        bool connected = GooglePlayConnection.Instance.IsConnected;
        var result = new GooglePlayResult { IsSucceeded = connected, Message = connected ? what + " loaded: " + held : "not signed in" };
        Console.WriteLine("Google Play: " + (connected ? result.Message : what + " not loaded, " + result.Message));
        return result;
    }

    /// <summary>Keeps the player's best score on each board.</summary>
    public void SubmitScoreById(string leaderboardId, long score, string scoreTag)
    {
        if (!boards.TryGetValue(leaderboardId, out GPLeaderBoard board))
        {
            boards[leaderboardId] = board = new GPLeaderBoard { Id = leaderboardId };
        }
        board.best = Math.Max(board.best, score);
        var result = new GP_LeaderboardResult { IsSucceeded = true, Leaderboard = board, Message = "submitted " + score + ", best " + board.best };
        Console.WriteLine("Google Play: " + leaderboardId + " " + result.Message);
        ActionScoreSubmited?.Invoke(result);
    }

    /// <summary>Null for a board that no score was submitted to.</summary>
    public GPLeaderBoard GetLeaderBoard(string leaderboardId) => boards.GetValueOrDefault(leaderboardId);

    public void UnlockAchievementById(string achievementId)
    {
        if (!Achievements.Contains(achievementId))
        {
            Achievements.Add(achievementId);
        }
        Console.WriteLine("Google Play: achievement " + achievementId + " unlocked");
    }

    public void ShowLeaderBoardsUI() =>
        Console.WriteLine("Google Play: leaderboards shown: " + string.Join(", ", boards.Values.Select(b => b.Id + " " + b.best)));

    public void ShowAchievementsUI() => Console.WriteLine("Google Play: achievements shown: " + string.Join(", ", Achievements));
}
