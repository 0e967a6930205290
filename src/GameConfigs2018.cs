/*
 * Holds the product id lists, the current page and the level. Mee points at the last instance to
 * wake. showRotationAds chooses between loading and showing an interstitial, and onVideoRewarded
 * passes a video result by SendMessage to the components on the same object.
 */
using UnityEngine;

public class GameConfigs2018 : MonoBehaviour
{
    public static GameConfigs2018 mee;

    public string[] inappIds_All;
    public string[] inappIds_Buy_OneTimeOnly;

    public static AdsPageType currentPageType = AdsPageType.none;
    public static int currentLevel;
    public static bool fromPromo;

    void Awake()
    {
        mee = this;
    }

    public void showRotationAds(int level, AdsPageType page, bool reserved)
    {
        currentLevel = level;
        if (page != AdsPageType.none)
            currentPageType = page;

        // An in-game page only loads an ad. Other pages try to show one, and on failure record the
        // page for an automatic show and load.
        if (currentPageType == AdsPageType.ingame)
        {
            Btm_AdmobManager.LoadFullScreenAd();
            return;
        }
        if (!Btm_AdmobManager.ShowAdmobIfYouCan())
        {
            Btm_AdmobManager.needAutoInterstitial = page;
            Btm_AdmobManager.LoadFullScreenAd();
        }
    }

    public void onVideoRewarded(bool rewarded)
    {
        SendMessage("VideoSuccessCallBacks", rewarded);
    }
}
