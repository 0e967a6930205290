/*
 * Checks Facebook activation at start and on resume, login, and the level events sent to Answers.
 * The stubs answer each call at once.
 */
using UnityEngine;
using Xunit;

public class FacebookTests : GameTest
{
    [Fact]
    public void FacebookActivatesAtStartAndOnResumeAndLogsIn()
    {
        ExampleScene.Build();
        Assert.Contains("Toast: 2Fb activated..", Log);
        // The argument converts to bool false, and the resume is expected to activate the app a
        // second time.
        Program.Tap("AdsManager OnApplicationPause false");
        Assert.Equal(2, Occurrences("FB app activated"));

        Program.Tap("MenuPage FBLogin");
        Assert.Contains("FB login with read permissions: public_profile, email, user_friends", Log);
        Assert.Contains("Logged in FB Done", Log);
        Program.Tap("MenuPage FBLogindummy");
        // No permissions are asked here, so the joined list is empty and the log line ends right
        // after the colon and space.
        Assert.Contains("FB login with read permissions: \n", Log);
    }

    [Fact]
    public void FBLoginAsksNothingWhileFacebookIsNotInitialised()
    {
        // With no Build, FB.Init never runs, and IsInitialized stays false after GameTest's
        // Frame.Reset.
        new GameObject("MenuPage").AddComponent<Btm_QuickTools>().FBLogin();

        Assert.Contains("Toast: Facebook not initialized", Log);
        Assert.DoesNotContain("FB login", Log);
    }

    [Fact]
    public void LevelEventsReachAnswers()
    {
        ExampleScene.Build();
        Btm_FbManager.LogInGame(3, 0);
        Btm_FbManager.LogLCEvent(3, 0);
        Btm_FbManager.LogLFEvent(4, 0);

        Assert.Contains("Answers level start: lv3", Log);
        // Both the completed and the failed level are expected to report score 1.
        Assert.Contains("Answers level end: lv3 score=1 success=True", Log);
        Assert.Contains("Answers level end: lv4 score=1 success=False", Log);
    }
}
