/*
 * Takes purchase, video and stats callbacks, keeps them in PlayerPrefs and reports each by toast.
 * A purchase maps to its index in GameConfigs2018.mee.inappIds_All, or to CharacterUnlockIDIndex
 * for the extra payment id, and is counted under inappGranted<index>. An id found nowhere gives -1
 * and grants nothing.
 */
using UnityEngine;
using Prime31;

public class CallBAcksVideoInapps : MonoBehaviour
{
    public static int CharacterUnlockIDIndex = 5;

    void InappSuccessCallBacks(GooglePurchase purchase)
    {
        int index = purchase.productId == Btm_IABManager.extraPaymentID
            ? CharacterUnlockIDIndex
            : System.Array.IndexOf(GameConfigs2018.mee.inappIds_All, purchase.productId);
        if (index < 0)
        {
            Btm_Utils2018.jarToast("Unknown inapp=" + purchase.productId);
            return;
        }

        string key = "inappGranted" + index;
        bool oneTime = PlayerPrefs.HasKey(GameConfigs2018.mee.inappIds_All[index] + "onetime");
        // If "<id>onetime" exists, the count is set to 1 instead of counted up, so repeat grants
        // of that product stay at 1.
        PlayerPrefs.SetInt(key, oneTime ? 1 : PlayerPrefs.GetInt(key) + 1);

        Btm_Utils2018.jarToast((GameConfigs2018.fromPromo ? "Unlocked from game=" : "Inapp granted=") + purchase.productId + " count=" + PlayerPrefs.GetInt(key));
        // This is cleared so that only the grant right after a promo unlock is labelled as one.
        GameConfigs2018.fromPromo = false;
    }

    void VideoSuccessCallBacks(bool rewarded)
    {
        if (!rewarded)
            return;
        PlayerPrefs.SetInt("videoRewards", PlayerPrefs.GetInt("videoRewards") + 1);
        Btm_Utils2018.jarToast("Video reward=" + PlayerPrefs.GetInt("videoRewards"));
    }

    void playerstats(int numberOfSessions)
    {
        PlayerPrefs.SetInt("playerSessions", numberOfSessions);
        Btm_Utils2018.jarToast("Player sessions=" + numberOfSessions);
    }
}
