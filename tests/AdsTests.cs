/*
 * Checks the interstitial and rewarded-video flows through the example scene, stepping frames by
 * hand. A stub ad load finishes only on the step after it is asked for.
 */
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void MenuPageShowsItsInterstitialOnceLoadedAndLogsTheImpression()
    {
        ExampleScene.Build();
        // Build's single step requests the menu ad. The load lands on the next step, so nothing is
        // shown yet.
        Assert.Contains("Toast: admob requested.", Log);
        Assert.DoesNotContain("InterstitialAd shown", Log);

        Frame.Step();
        Assert.Contains("InterstitialAd shown\nAnswers content view: AI menu opened_ai", Log);
        // Showing uses the ad up, so none is left loaded.
        Assert.False(Btm_AdmobManager.isAdmobFullScreenLoaded());
    }

    [Fact]
    public void InGameNothingIsShownAndTheNextPageShowsTheLoadedAd()
    {
        ExampleScene.Build();
        int level = Btm_QuickTools.dummyLevelNumber;

        Program.Tap("InGamePage onClickThis");
        // The in-game tap's own step lets its load land, yet nothing is shown.
        Assert.True(Btm_AdmobManager.isAdmobFullScreenLoaded());
        Assert.DoesNotContain("InterstitialAd shown", Log);

        Program.Tap("LevelCompletePage onClickThis");
        Assert.Contains("Answers content view: AI lc opened_ai", Log);
        // The level-complete tap is expected to raise the level number by one.
        Assert.Equal(level + 1, Btm_QuickTools.dummyLevelNumber);
    }

    [Fact]
    public void APageThatAsksBeforeTheMenuAdHasLoadedGetsItsOwnAdOnceLoaded()
    {
        ExampleScene.Build();
        Program.Tap("LevelCompletePage onClickThis");
        Assert.Contains("Answers content view: AI lc opened_ai", Log);

        Frame.Step();
        // Two requests are expected: the menu's own and the level-complete page's.
        Assert.Equal(2, Occurrences("Toast: admob requested."));
        Assert.False(Btm_AdmobManager.isAdmobFullScreenLoaded());
    }

    [Fact]
    public void RewardedVideoShowsWhenLoadedOrLoadsBehindTheLoadingObject()
    {
        ExampleScene.Build();
        // With nothing loaded, the show fails and the loading object appears while the video
        // loads.
        Assert.False(Btm_AdmobManager.ShowGoogleRewardedAd());
        Assert.True(Btm_AdmobManager.AdmobRewardedLoadingObj.activeSelf);

        // On this step the load lands, the loading object hides and the video plays once, giving
        // one reward.
        Frame.Step();
        Assert.False(Btm_AdmobManager.AdmobRewardedLoadingObj.activeSelf);
        Assert.Contains("Answers content view: AR", Log);
        Assert.Equal(1, PlayerPrefs.GetInt("videoRewards"));

        Btm_AdmobManager.loadGoogleVideoForFirstTime();
        Frame.Step();
        // A video loaded beforehand shows at once, and the reward count goes to 2.
        Assert.True(Btm_AdmobManager.ShowGoogleRewardedAd());
        Assert.Equal(2, PlayerPrefs.GetInt("videoRewards"));
    }

    [Fact]
    public void FailedRewardedLoadHidesTheLoadingObjectAndGrantsNothing()
    {
        ExampleScene.Build();
        // An empty id makes the stub's load fail on the next step.
        Btm_AdmobManager.Admob_Reward_Video_ID = string.Empty;
        Btm_AdmobManager.ShowGoogleRewardedAd();

        Frame.Step();
        Assert.False(Btm_AdmobManager.AdmobRewardedLoadingObj.activeSelf);
        Assert.Contains("Toast: G Video Err=Invalid request", Log);
        Assert.False(PlayerPrefs.HasKey("videoRewards"));
    }
}
