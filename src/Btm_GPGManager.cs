/*
 * Sets up Google Play Games as Unity's Social platform and wraps sign-in, achievements, the
 * leaderboard and player stats. Start builds a default configuration, activates the platform and
 * fills allAchievements with ten IDs. checkAchievementUnlock maps a level to an achievement
 * through its matching index in unlockAchievementsInThisLevel. The UI methods open their screen
 * directly when the player is signed in; otherwise they authenticate first and open it only on
 * success. Reports and score submissions need a signed-in player, except UnLockThisAch.
 */
using UnityEngine;

using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Btm_GPGManager : MonoBehaviour
{
    public static Btm_GPGManager mee;
   /// <summary>
   /// Achievement IDs indexed in parallel with unlockAchievementsInThisLevel; the array is static
   /// and is filled in Start.
   /// </summary>
   public static string[] allAchievements=new string[10];
    /// <summary>
    /// Level number that unlocks the achievement at the same index. For example, if entry 2 holds
    /// 15, completing level 15 reports allAchievements[2].
    /// </summary>
    public int[] unlockAchievementsInThisLevel = new int[10];

    void Awake()
    {
        mee = this;
    }
    void Start()
    {
        // The platform must be initialised and activated before Social.Active can be cast to
        // PlayGamesPlatform to set the default leaderboard.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

        //ini gpg with configuration
        PlayGamesPlatform.InitializeInstance(config);

        //Debug
        PlayGamesPlatform.DebugLogEnabled = false;

        //Active or Setting gpg
        PlayGamesPlatform.Activate();

        ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI("LEADERBOARD_ID");

        allAchievements[0]= "ACHIEVEMENT_ID_1";
        allAchievements[1]= "ACHIEVEMENT_ID_2";
        allAchievements[2]= "ACHIEVEMENT_ID_3";
        allAchievements[3]= "ACHIEVEMENT_ID_4";
        allAchievements[4]= "ACHIEVEMENT_ID_5";
        allAchievements[5]= "ACHIEVEMENT_ID_6";
        allAchievements[6]= "ACHIEVEMENT_ID_7";
        allAchievements[7]= "ACHIEVEMENT_ID_8";
        allAchievements[8]= "ACHIEVEMENT_ID_9";
        allAchievements[9]= "ACHIEVEMENT_ID_10";
    }




    /// <summary>
    /// Fetches stats immediately when already signed in; otherwise it authenticates and fetches
    /// them only on success, and a failed sign-in goes no further than the log.
    /// </summary>
    public static void AutoGoogleSignIn()
    {
        if (Social.localUser != null && Social.localUser.authenticated)
        {
            getStats();
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {

                Debug.Log("Google Play Success=" + success);
                if (success)
                {
                    getStats();

                }
            });
        }
    }



    /// <summary>
    /// Opens the achievements UI, signing in first if needed; if sign-in fails, nothing is shown.
    /// </summary>
    public static void showAchievements()
    {
        if (mee == null)
        {
            Btm_Utils2018.jarToast("GooglePlayManager.cs not added...");

        }
        if (Social.localUser.authenticated)
        {
            Debug.Log("Opening ShowAchievementsUI");
            Social.ShowAchievementsUI();
            return;
        }


        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("Google Play Success=" + success);
            if (success)
            {
                Debug.Log("Opening ShowAchievementsUI");
                Social.ShowAchievementsUI();
            }
        });
    }


    public static void showLeaderBoard()
    {
        if (mee == null)
        {
            Btm_Utils2018.jarToast("GooglePlayManager.cs not added...");
        }
        if (Social.localUser.authenticated)
        {
            Debug.Log("Opening ShowLeaderboardUI");
            Social.ShowLeaderboardUI();
            return;
        }


        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("Google Play Success=" + success);
            if (success)
            {
                Debug.Log("Opening ShowLeaderboardUI");
                Social.ShowLeaderboardUI();
            }
        });
    }




    /// <summary>
    /// Finds the first entry of unlockAchievementsInThisLevel equal to currentLevel and reports the
    /// achievement at that index as complete. Levels not in the table do nothing, and a player who
    /// is not signed in only gets a toast, so the unlock is not retried here.
    /// </summary>
    public static void checkAchievementUnlock(int currentLevel)
    {
        if (mee == null || mee.unlockAchievementsInThisLevel.Length < allAchievements.Length)
        {
            Btm_Utils2018.jarToast("Achievements are not defined in unlockAchievementsInThisLevel \n or GooglePlayManager.cs not added..");
        }


        // Any exception from the lookup or the report, such as one from a missing manager or an
        // index beyond allAchievements, is logged instead of being thrown to the caller.
        try
        {
            int achievementIndex = System.Array.IndexOf(mee.unlockAchievementsInThisLevel, currentLevel);
            if (achievementIndex != -1)
            {

                if (Social.localUser.authenticated)
                {
                    
                    // 100 is the completion percentage given to ReportProgress, which unlocks the
                    // achievement.
                    Social.ReportProgress(allAchievements[achievementIndex],
                        100, (bool success) => {
                            // handle success or failure
                            Btm_Utils2018.jarToast("Acheivement Unlocked=" + success + " id=" + allAchievements[achievementIndex], true, false);
                        });
                }
                else
                {
                    Btm_Utils2018.jarToast("Google Play Not signed in Ach=" + achievementIndex, true, false);
                }


            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Acheivement error" + ex.Message);
        }
    }

    /// <summary>
    /// Reports achievement achNo as complete by direct index into allAchievements, without the
    /// sign-in check that the other report paths make.
    /// </summary>
    public static void UnLockThisAch(int achNo)
    {
        Social.ReportProgress(allAchievements[achNo],
                  100, (bool success) => {
                      // handle success or failure
                      Btm_Utils2018.jarToast("Acheivement Unlocked=" + success + " id=" + allAchievements[achNo], true, false);
                  });
    }
    /// <summary>
    /// Submits only while signed in; the callback's toast runs whether or not the submission
    /// succeeded.
    /// </summary>
    public static void submitScoreToLeaderBoard(int scoree)
    {
        if (Social.localUser.authenticated)
        {

            Social.ReportScore(scoree, "LEADERBOARD_ID",
                (bool success) =>
                {
                    Btm_Utils2018.jarToast("Google Play Leader Score submitted=" + scoree, true, false);
                });
        }
        else
        {
            Btm_Utils2018.jarToast("Google Play Not signed in Ach=" + scoree, true, false);
        }


    }


    public static void signOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        Debug.Log("Signed Out");
    }




    /// <summary>
    /// Requests the signed-in player's stats. When rc is zero or below, it sends NumberOfSessions
    /// as a playerstats message to the components on this manager's object.
    /// </summary>
    public static void getStats()
    {
        ((PlayGamesLocalUser)Social.localUser).GetStats((rc, stats) =>
        {
            if (rc <= 0)
            {
                // stats contains info about the currently logged in player
                Debug.Log(stats.NumberOfSessions); // access any property of stats here

                mee.gameObject.SendMessage("playerstats", stats.NumberOfSessions);
            }
        });
    }





}
