/*
 * Connects the game to the Play Games platform. Start configures and activates it and then signs
 * the user in, while Update polls the Difficulty score each frame to unlock score achievements.
 * The static instance is set in Awake, and the saveScore and show wrappers route their calls
 * through it. Sign-in, achievement and score results are only written to the log by their
 * callbacks.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class PlayServiceDTR : MonoBehaviour
{
    public static PlayServiceDTR instance;

    void Awake()
    {
        // Each Awake overwrites this, so with several copies the wrappers reach whichever copy
        // woke last.
        instance = this;
    }

    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.
                                             Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes this platform the backend of the Social API, so the Social calls below go
        // through it.
        PlayGamesPlatform.Activate();

        LogIn();
    }

    void Update()
    {
        // Checked every frame, so each achievement fires while the score stands at its value.
        switch((int)FindObjectOfType<Difficulty>().score)
        {
            // The float score is cast to int, so this case matches on every frame the score lies
            // in [50, 51), and the unlock is reported again on each of those frames.
            case 50:
                UnlockAchievement("YOUR_ACHIEVEMENT_50_ID");
                break;
            case 100:
                UnlockAchievement("YOUR_ACHIEVEMENT_100_ID");
                break;
            case 250:
                UnlockAchievement("YOUR_ACHIEVEMENT_250_ID");
                break;
            case 500:
                UnlockAchievement("YOUR_ACHIEVEMENT_500_ID");
                break;       
            case 1000:
                UnlockAchievement("YOUR_ACHIEVEMENT_1000_ID");
                break;        
        }
    }

    public void LogIn()
    {
        Social.localUser.Authenticate((bool success) =>
         {
             if (success)
             {
                 Debug.Log("Login Sucess");
             }
             else
             {
                 Debug.Log("Login failed");
             }
         });
    }

    public void UnlockAchievement(string achievementID)
    {
        // A progress of 100 is a full unlock; the callback only logs whether the report succeeded.
        Social.ReportProgress(achievementID, 100, (bool success) =>
         {
             Debug.Log("Achievement Unlocked" + success);
         });
    }

    public void OnLeaderboardClick()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }

    public void OnAchievementsClick()
    {
        Social.ShowAchievementsUI();
    }

    public void ReportScore(int score)
    {
        // Sends the given value as is; nothing here compares it with earlier scores.
        Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
         {
            if (success)
            {
                Debug.Log("Update Score Success");
            }
            else
            {
                Debug.Log("Update Score Fail");
            }
         });

    }

    /// <summary>
    /// These three wrappers go through instance rather than this, so they act on the copy stored by
    /// the last Awake.
    /// </summary>
    public void saveScore(int score)
    {
        instance.ReportScore(score);
    }

    public void showLeaderboard()
    {
        instance.OnLeaderboardClick();
    }

    public void showAchievements()
    {
        instance.OnAchievementsClick();
    }
 }
