/*
 * Keeps the Facebook SDK's app activation current and forwards level and ad-impression events to
 * Answers analytics. Awake initialises Facebook when needed and activates the app, and returning
 * from a pause activates it again. The static Log methods are independent wrappers that other
 * managers, such as the Admob manager, call directly.
 */
using UnityEngine;
using System.Security.Cryptography;

using Facebook.Unity;
using Facebook.MiniJSON;

using UnityEngine.UI;


using Fabric.Answers;
public class Btm_FbManager : MonoBehaviour
{

    void Awake()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            FB.Init(() =>
            {
                FB.ActivateApp();
                Btm_Utils2018.jarToast("2Fb activated..", true, true);
            });
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Check the pauseStatus to see if we are in the foreground
        // or background
        if (!pauseStatus)
        {
            //app resume
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
        }
    }




    /// <summary>
    /// Records a level end marked as passed, named lv plus the level number, so level 3 becomes
    /// lv3, with a fixed score of 1.
    /// </summary>
    public static void LogLCEvent(int level, float valToSum)
    {

        Answers.LogLevelEnd("lv"+ level, 1, true);
        Debug.Log("LevelComplete.currentScore=" + 1);

    }

    public static void LogInGame(int level, float valToSum)
    {
        Answers.LogLevelStart("lv" + level);



    }

    /// <summary>
    /// Uses the same lv-plus-number name as LogLCEvent but marks the level end as failed.
    /// </summary>
    public static void LogLFEvent(int level, float valToSum)
    {



		Answers.LogLevelEnd("lv" + level, 1, false);



    }

    public static void LogImpressions(string adSdk, string inpage, string status)
    {
        Answers.LogContentView(adSdk, inpage, status);
    }


}
