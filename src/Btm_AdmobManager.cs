/*
 * Wraps Google Mobile Ads for one rewarded video and one interstitial behind static methods, which
 * reach the component through the instance that Awake stores in mee. Awake registers the
 * rewarded-video handlers once on the shared RewardBasedVideoAd. ShowGoogleRewardedAd shows a
 * loaded video; otherwise it starts a load, sets loadingRewardedVideoProgressively and shows the
 * loading object, and the loaded handler then shows the video and clears the flag.
 * LoadFullScreenAd creates and loads the interstitial, ShowAdmobIfYouCan shows it when it is
 * ready, and its loaded handler can show a queued rotation ad. Rewards and ad openings are passed
 * on to GameConfigs2018 and Btm_FbManager.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Btm_AdmobManager : MonoBehaviour
{

    /// <summary>
    /// Taken from RewardBasedVideoAd.Instance in initAdmob. Every static entry point reaches it
    /// through mee, so it stays null until Awake has run.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;
    public static Btm_AdmobManager mee;

    /// <summary>
    /// Ad unit ID passed to each rewarded LoadAd call; it starts empty and has to be assigned
    /// before a load is requested.
    /// </summary>
    public static string Admob_Reward_Video_ID = string.Empty;

    /// <summary>
    /// Optional spinner shown while a rewarded video loads on demand; assigning it through
    /// AdmobRewardedLoadingObj makes it pick up the current loading state.
    /// </summary>
    static GameObject admobRewardedLoadingObj;
    /// <summary>
    /// Static, so loadGoogleVideoForFirstTime issues its preload at most once per run no matter how
    /// often it is called.
    /// </summary>
    static bool loadedFirstTimeReward;
    /// <summary>
    /// True from a ShowGoogleRewardedAd call that had to start a load until that load succeeds or
    /// fails. While it is true, further show calls start no second load and the loaded handler
    /// shows the video as soon as it arrives.
    /// </summary>
    public static bool loadingRewardedVideoProgressively;



    private InterstitialAd interstitial;
    public static string adMobID = string.Empty;

    /// <summary>
    /// Page type whose rotation ad should appear automatically when the next interstitial finishes
    /// loading; none means nothing is queued.
    /// </summary>
    public static AdsPageType needAutoInterstitial = AdsPageType.none;

    /// <summary>
    /// Sets mee before initAdmob so that its null check passes and the handlers are registered on
    /// this component.
    /// </summary>
    void Awake()
    {
        mee = this;
        initAdmob();
    }



    void initAdmob()
    {
        if (mee == null)
        {
            Btm_Utils2018.jarToast("Admob Not Implemented.!", false);
            return;
        }
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
    }



    /// <summary>
    /// Forwards every reward to GameConfigs2018 with true; the reward type and amount in args are
    /// not examined here.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        GameConfigs2018.mee.onVideoRewarded(true);
    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
        // Only an on-demand load started by ShowGoogleRewardedAd is shown automatically; a preload
        // from loadGoogleVideoForFirstTime just stays ready for the next show call.
        if (loadingRewardedVideoProgressively)
        {
            if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
                loadingRewardedVideoProgressively = false;
                if (admobRewardedLoadingObj != null)
                    admobRewardedLoadingObj.SetActive(false);
            }
        }

    }


  
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Clearing the flag and hiding the spinner lets the next ShowGoogleRewardedAd call start a
        // fresh load instead of waiting on one that failed.
        loadingRewardedVideoProgressively = false;
        if (admobRewardedLoadingObj != null)
            admobRewardedLoadingObj.SetActive(false);

        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
        Btm_Utils2018.jarToast("G Video Err=" + args.Message, true);
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {

        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");

        // Logs the impression under the AR tag with the page type current at the moment the video
        // opens.
        Btm_FbManager.LogImpressions("AR", GameConfigs2018.currentPageType.ToString(), "opened_ar");
    }


    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoLeftApplication event received");
    }




    public static void loadGoogleVideoForFirstTime()
    {
        if (mee == null)
        {
            Btm_Utils2018.jarToast("Admob Not Implemented.!", false);
            return;
        }
        if (!loadedFirstTimeReward)
        {
            mee.rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), Admob_Reward_Video_ID);
            loadedFirstTimeReward = true;
        }
    }

    /// <summary>
    /// Returns true only when a loaded video was shown right now. Otherwise it returns false and
    /// starts a load unless one is already running; the video then appears on its own when the load
    /// completes, so a false result does not mean the request was dropped.
    /// </summary>
    public static bool ShowGoogleRewardedAd()
    {

        if (mee == null)
        {
            Btm_Utils2018.jarToast("Admob Not Implemented.!", false);
            return false;
        }
        if (mee.rewardBasedVideo != null && mee.rewardBasedVideo.IsLoaded())
        {
            mee.rewardBasedVideo.Show();
            Btm_Utils2018.jarToast("Reward Video From Google", true);
            return true;
        }
        else
        {
            if (!loadingRewardedVideoProgressively)
            {
                loadingRewardedVideoProgressively = true;

                if (admobRewardedLoadingObj != null)
                    admobRewardedLoadingObj.SetActive(true);

                mee.rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), Admob_Reward_Video_ID);
            }
        }

        return false;
    }



    /// <summary>
    /// Assigning the spinner syncs it with the loading state at once, so a spinner registered in
    /// the middle of a load becomes visible. The setter calls SetActive on the value, so it expects
    /// a non-null object.
    /// </summary>
    public static GameObject AdmobRewardedLoadingObj
    {
        get { return admobRewardedLoadingObj; }
        set
        {
            admobRewardedLoadingObj = value;
         
            if (loadingRewardedVideoProgressively)
                admobRewardedLoadingObj.SetActive(true);
            else
                admobRewardedLoadingObj.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps an interstitial that is already loaded. Otherwise it destroys any stale instance,
    /// creates a new one for adMobID and requests an ad. The opening and loaded handlers are
    /// attached to each new instance only once, and the method relies on Awake having set mee.
    /// </summary>
    public static void LoadFullScreenAd()
    {
        if (mee.interstitial != null)
            Debug.Log("loadFullScreen BeforeAd=" + mee.interstitial.IsLoaded());


        if (mee.interstitial == null ||
            (mee.interstitial != null && !mee.interstitial.IsLoaded()))
        {
            if (mee.interstitial != null)
                mee.interstitial.Destroy();
             mee.interstitial = new InterstitialAd(adMobID);


            AdRequest request = new AdRequest.Builder().Build();

            mee.interstitial.LoadAd(request);
            mee.interstitial.OnAdOpening += HandleOnAdOpened;
            mee.interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
            Btm_Utils2018.jarToast("admob requested.", true);

            
        }
        else
        {
            Btm_Utils2018.jarToast("No admob requested.already..?", true);
        }




    }

    /// <summary>
    /// Shows the queued rotation ad as soon as an interstitial is ready, but only outside the
    /// ingame page. The page is copied and the queue reset before showRotationAds, so one request
    /// is shown at most once.
    /// </summary>
    private static void Interstitial_OnAdLoaded(object sender, System.EventArgs e)
    {
        if(GameConfigs2018.currentPageType!= AdsPageType.ingame && needAutoInterstitial!= AdsPageType.none)
        {
            Debug.Log("Auto Interstital balutm..!");
            AdsPageType page = needAutoInterstitial;
            needAutoInterstitial = AdsPageType.none;
            GameConfigs2018.mee.showRotationAds(GameConfigs2018.currentLevel, page, false);
        }
    }

    static void HandleOnAdOpened(object sender, System.EventArgs args)
    {
        Btm_FbManager.LogImpressions("AI", GameConfigs2018.currentPageType.ToString(), "opened_ai");
    }




    /// <summary>
    /// Shows the interstitial only when it is loaded and reports whether it did; it never starts a
    /// load, which is left to LoadFullScreenAd.
    /// </summary>
    public static bool ShowAdmobIfYouCan()
    {

        if (mee == null)
        {
            Btm_Utils2018.jarToast("Admob Not Implemented.!", false);
            return false;
        }
        if (mee.interstitial != null && mee.interstitial.IsLoaded())
        {
            mee.interstitial.Show();
            return true; 
        }
        return false;
    }


    /// <summary>
    /// Returns false when the manager or the interstitial is missing; otherwise returns the ad's
    /// own loaded state.
    /// </summary>
    public static bool isAdmobFullScreenLoaded()
    {
        if (mee == null)
        {
            Btm_Utils2018.jarToast("Admob Not Implemented.!", false);
            return false;
        }

        if (mee.interstitial == null)
            return false;
        return mee.interstitial.IsLoaded();
    }




}
