/*
 * Tests drive the Play Games manager on a freshly built example scene and check its effects
 * through PlayerPrefs, the local user's authentication flag and the captured Log.
 */
using UnityEngine;
using Xunit;

public class PlayGamesTests : GameTest
{
    [Fact]
    public void SignInSendsTheSessionsToPlayerStats()
    {
        ExampleScene.Build();
        Btm_GPGManager.AutoGoogleSignIn();
        // The first sign-in should store a session count of 1, and signing in again after sign-out
        // should raise it to 2.
        Assert.Equal(1, PlayerPrefs.GetInt("playerSessions"));

        Btm_GPGManager.signOut();
        Assert.False(Social.localUser.authenticated);
        Btm_GPGManager.AutoGoogleSignIn();
        Assert.Equal(2, PlayerPrefs.GetInt("playerSessions"));
    }

    [Fact]
    public void AchievementsAreReportedOnlyWhenSignedIn()
    {
        ExampleScene.Build();
        Btm_GPGManager.checkAchievementUnlock(0);
        // Unlocking while signed out only logs a toast that carries the achievement index.
        Assert.Contains("Toast: Google Play Not signed in Ach=0", Log);

        // The first showAchievements is expected to list nothing yet leave the user signed in, so
        // the later unlocks of indexes 0 and 3 appear as ACHIEVEMENT_ID_1 and ACHIEVEMENT_ID_4.
        Btm_GPGManager.showAchievements();
        Btm_GPGManager.checkAchievementUnlock(0);
        Btm_GPGManager.UnLockThisAch(3);
        Btm_GPGManager.showAchievements();
        Assert.Contains("Play Games achievements UI: \n", Log);
        Assert.Contains("Play Games achievements UI: ACHIEVEMENT_ID_1 100%, ACHIEVEMENT_ID_4 100%", Log);
    }

    [Fact]
    public void LeaderboardTakesScoresOnlyWhenSignedIn()
    {
        ExampleScene.Build();
        Btm_GPGManager.submitScoreToLeaderBoard(500);
        Btm_GPGManager.showLeaderBoard();
        Btm_GPGManager.submitScoreToLeaderBoard(120);
        Btm_GPGManager.showLeaderBoard();

        // The 500 sent while signed out never reaches the board, so the first view shows best 0
        // and only 120 counts.
        Assert.Contains("Toast: Google Play Not signed in Ach=500", Log);
        Assert.Contains("Play Games leaderboard UI: LEADERBOARD_ID best 0", Log);
        Assert.Contains("Play Games leaderboard UI: LEADERBOARD_ID best 120", Log);
    }
}
